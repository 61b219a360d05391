/// <summary>
/// Holds one member, Normal, whose value 0 is every unset field's default.
/// </summary>
public enum ButtonStates
{
    Normal
}

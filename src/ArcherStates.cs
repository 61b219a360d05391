//ArcherStates
public enum ArcherStates {
	/// <summary>
	/// Value 0, so an unset ArcherStates field reads WaitToPull.
	/// </summary>
	WaitToPull,
	Pull,
	HoldPull,
	Release,
	PutArrow
}

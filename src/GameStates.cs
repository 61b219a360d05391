//GameStates
public enum GameStates {
	/// <summary>
	/// Value 0, so an unset GameStates field reads Gameplay, not Idle.
	/// </summary>
	Gameplay,
	Shoot,
	Idle,
	WaitBeforeEnd,
	End
}

//CameraStates
public enum CameraStates {
	/// <summary>
	/// Value 0, so an unset CameraStates field starts as Idle.
	/// </summary>
	Idle,
	ChaseArrow,
	ShowHitPoint
}

//ResultStates
public enum ResultStates {
	// First, so a level starts with no result.
	Unkonwn,
	Win,
	LoseArrow,
	LoseTime
}

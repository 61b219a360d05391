using UnityEngine;
//LevelInfo
public class LevelInfo : MonoBehaviour {
	
	/// <summary>
	/// On the objects Level0 to Level9. MaxTime 0 means untimed, MinScoreToWin 0 means every
	/// target must be hit.
	/// </summary>
	public float MaxTime = 0f;
	public int StartArrowNum = 10;
	public int MinScoreToWin = 0;
	public int MaxStarScore = 600;
}

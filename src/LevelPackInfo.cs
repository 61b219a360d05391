using UnityEngine;
//LevelPackInfo
public class LevelPackInfo : MonoBehaviour {
	
	/// <summary>
	/// A season: its scene, and what opens it (a gem price, else a coin price, else stars).
	/// </summary>
	public string SceneName;
	public int PriceInGem;
	public int PriceInCoin;
	public int StarsToUnlock;
}

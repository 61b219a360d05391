using UnityEngine;
using Soomla.Store;
//StorageData
public class StorageData : MonoBehaviour {
	
	/// <summary>
	/// The player's saved state, loaded from PlayerPrefs in Awake. Coins, gems and the full version
	/// are store balances; CoinNum, GemNum and FullVersion are pulled from the store.
	/// </summary>
	public static StorageData MainStorageData;
	
	[HideInInspector]
	public int CoinNum, GemNum;
	[HideInInspector]
	public int BowNum, ArrowNum;
	[HideInInspector]
	public int SeasonNum, LevelNum;
	[HideInInspector]
	public int VideoCountSeen, LastDayVideoSeen;
	[HideInInspector]
	public int TotalStarCount;
	[HideInInspector]
	public bool FullVersion;
	
	[HideInInspector]
	public bool[] BowsEnable = new bool[5];
	[HideInInspector]
	public bool[] ArrowsEnable = new bool[5];
	[HideInInspector]
	public bool[] SeasonsEnable = new bool[5];
	[HideInInspector]
	public bool[] LevelsEnable = new bool[50];
	[HideInInspector]
	public bool[] LevelsPassed = new bool[50];
	[HideInInspector]
	public int[] LevelsStars = new int[50];
	
	void Awake() {
		MainStorageData = this;
		
		BowNum = PlayerPrefs.GetInt("BowNum", 0);
		ArrowNum = PlayerPrefs.GetInt("ArrowNum", 0);
		SeasonNum = PlayerPrefs.GetInt("SeasonNum", 0);
		LevelNum = PlayerPrefs.GetInt("LevelNum", 0);
		VideoCountSeen = PlayerPrefs.GetInt("VideoCountSeen", 0);
		LastDayVideoSeen = PlayerPrefs.GetInt("LastDayVideoSeen", 0);
		
		// A new player has the first season, its first level, the first bow and the first arrow.
		LoadFlags("BowsEnable", BowsEnable, true);
		LoadFlags("ArrowsEnable", ArrowsEnable, true);
		LoadFlags("SeasonsEnable", SeasonsEnable, true);
		LoadFlags("LevelsEnable", LevelsEnable, true);
		LoadFlags("LevelsPassed", LevelsPassed, false);
		for(int i=0; i<LevelsStars.Length; i++)
			LevelsStars[i] = PlayerPrefs.GetInt("LevelsStars"+i, 0);
		CountStars();
		
		UpdateCurrencyData();
		UpdateVersionState();
	}
	
	void LoadFlags(string key, bool[] flags, bool firstOpen)
	{
		for(int i=0; i<flags.Length; i++)
			flags[i] = PlayerPrefs.GetInt(key+i, (firstOpen && i==0) ? 1 : 0) == 1;
	}
	
	void SaveFlags(string key, bool[] flags)
	{
		for(int i=0; i<flags.Length; i++)
			PlayerPrefs.SetInt(key+i, flags[i] ? 1 : 0);
	}
	
	void CountStars()
	{
		TotalStarCount = 0;
		for(int i=0; i<LevelsStars.Length; i++)
			TotalStarCount += LevelsStars[i];
	}
	
	public void SaveGameData()
	{
		PlayerPrefs.SetInt("BowNum", BowNum);
		PlayerPrefs.SetInt("ArrowNum", ArrowNum);
		PlayerPrefs.SetInt("SeasonNum", SeasonNum);
		PlayerPrefs.SetInt("LevelNum", LevelNum);
		PlayerPrefs.SetInt("VideoCountSeen", VideoCountSeen);
		PlayerPrefs.SetInt("LastDayVideoSeen", LastDayVideoSeen);
		PlayerPrefs.Save();
	}
	
	public void SaveInventoryData()
	{
		SaveFlags("BowsEnable", BowsEnable);
		SaveFlags("ArrowsEnable", ArrowsEnable);
		PlayerPrefs.Save();
	}
	
	public void SaveLevelData()
	{
		SaveFlags("SeasonsEnable", SeasonsEnable);
		SaveFlags("LevelsEnable", LevelsEnable);
		SaveFlags("LevelsPassed", LevelsPassed);
		for(int i=0; i<LevelsStars.Length; i++)
			PlayerPrefs.SetInt("LevelsStars"+i, LevelsStars[i]);
		PlayerPrefs.Save();
	}
	
	public void UpdateCurrencyData()
	{
		CoinNum = StoreInventory.GetItemBalance("currency_coin");
		GemNum = StoreInventory.GetItemBalance("currency_gem");
	}
	
	public void UpdateVersionState()
	{
		FullVersion = StoreInventory.GetItemBalance("Full_Version") > 0;
	}
	
	/// <summary>
	/// Records the current level as passed with its best star count, opens the next level, and
	/// opens each season with neither price whose StarsToUnlock the new total reaches, with its first level.
	/// </summary>
	public void PassLevel(int stars)
	{
		int level = SeasonNum*10 + LevelNum;
		LevelsPassed[level] = true;
		if(stars > LevelsStars[level])
			LevelsStars[level] = stars;
		if(level+1 < LevelsEnable.Length)
			LevelsEnable[level+1] = true;
		
		CountStars();
		LevelPackInfo[] packs = GlobalContent.MainGlobalContent.LevelPackInfos;
		for(int i=0; i<packs.Length; i++)
			if(packs[i].PriceInGem==0 && packs[i].PriceInCoin==0 && TotalStarCount>=packs[i].StarsToUnlock)
				SeasonsEnable[i] = LevelsEnable[i*10] = true;
		
		SaveLevelData();
		SaveGameData();
	}
}

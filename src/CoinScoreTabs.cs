using UnityEngine;
//CoinScoreTabs
public class CoinScoreTabs : Menu {

	// Use this for initialization
	void Start () {
		// Filled in Start so the first frame does not show empty labels.
		ButtonsList["CoinNums"].Text = StorageData.MainStorageData.CoinNum.ToString();
		ButtonsList["GemNums"].Text = StorageData.MainStorageData.GemNum.ToString();
	}
	
	// Update is called once per frame
	void Update () {
		ButtonsList["CoinNums"].Text = StorageData.MainStorageData.CoinNum.ToString();
		ButtonsList["GemNums"].Text = StorageData.MainStorageData.GemNum.ToString();
		// Labels show the values read before this refresh.
		StorageData.MainStorageData.UpdateCurrencyData();
	}
}

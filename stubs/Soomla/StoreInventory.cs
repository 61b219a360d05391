// Stand-in for Soomla's store (billing: not rebuilt, not Soomla's code). Balances are kept in
// PlayerPrefs; there is no billing here, so a purchase is answered unpaid. See README.md.
using UnityEngine;

namespace Soomla.Store
{
    public static class StoreInventory
    {
        public static int GetItemBalance(string itemId) => PlayerPrefs.GetInt("balance_" + itemId, 0);

        public static void GiveItem(string itemId, int amount)
        {
            PlayerPrefs.SetInt("balance_" + itemId, GetItemBalance(itemId) + amount);
            PlayerPrefs.Save();
        }

        public static void TakeItem(string itemId, int amount) => GiveItem(itemId, -amount);

        /// <summary>Unpaid: nothing is bought and no balance changes.</summary>
        public static void BuyItem(string itemId) { }
    }
}

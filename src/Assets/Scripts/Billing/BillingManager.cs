using UnityEngine;

namespace Assets.Scripts.Billing
{
    public class BillingManager
    {
        #region Fields
        public const int UpgradeEverythingBottlesQuantity = 300000;

        private static MonoBehaviour _hosterView;
        #endregion

        #region Properties
	    /// <summary>
	    /// Stored in PlayerPrefs under "IsPurchasedKey". Only the exact string "Yes" counts as
	    /// bought, so a missing key reads as false.
	    /// </summary>
	    public static bool IsPurchased
	    {
	        get { return PlayerPrefs.GetString("IsPurchasedKey") == "Yes"; }
	        set { PlayerPrefs.SetString("IsPurchasedKey", value ? "Yes" : "No"); }
	    }
        #endregion

        public static void BuyBottles(MonoBehaviour hosterView)
        {
            _hosterView = hosterView;
        }

        private static void OnPurchaseSuccessful()
        {
        }

        private static void OnPurchaseFailed()
        {
        }
    }
}

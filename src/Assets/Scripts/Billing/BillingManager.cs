/*
 * Starts a purchase of the single market lot through IOSBilling and handles the result in two
 * static callbacks. On success it saves a purchased flag in PlayerPrefs and credits
 * UpgradeEverythingBottlesQuantity bottles to the stats. On failure it shows a dialog on the
 * MenuScreen of the view passed to BuyBottles. BuyBottles must run before either callback, because
 * it stores that view and wires both handlers.
 */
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
	    public static bool IsPurchased
	    {
	        // Only the exact string Yes counts as true, and a key that was never set reads as
	        // empty, so the flag starts out false.
	        get { return PlayerPrefs.GetString("IsPurchasedKey") == "Yes"; }
	        set { PlayerPrefs.SetString("IsPurchasedKey", value ? "Yes" : "No"); }
	    }
        #endregion

        public static void BuyBottles(MonoBehaviour hosterView)
        {
            _hosterView = hosterView;
            IOSBilling.SuccessCallback = OnPurchaseSuccessful;
            IOSBilling.FailCallback = OnPurchaseFailed;
            IOSBilling.Buy(MarketLot.AllLot.ProductIOSIdentifier);
        }

        private static void OnPurchaseSuccessful()
        {
            IsPurchased = true;
            StatsController.Instance.BuyBottleOnStore(UpgradeEverythingBottlesQuantity);
        }

        private static void OnPurchaseFailed()
        {
            _hosterView.GetComponent<MenuScreen>().ShowDialog("Purchase failed", "The purchase failed.", MenuScreen.DialogInfo.DialogButtonsType.Ok, null, null, null);
        }
    }
}

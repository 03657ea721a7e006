using UnityEngine;
using System;

namespace Assets.Scripts.Billing
{
    public class IOSBilling : MonoBehaviour
    {
        private static bool _canMakePayments = false;
        /// <summary>
        /// Static hooks for the purchase outcome. They stay null until assigned elsewhere.
        /// </summary>
        public static Action SuccessCallback;
        public static Action FailCallback;

        /// <summary>Asks the app store whether payments can be made and, if so, to buy the product.</summary>
        public static void Buy(string productIdentifier)
        {
            _canMakePayments = AppStore.CanMakePayments;
            if (_canMakePayments)
                AppStore.Buy(productIdentifier, SuccessCallback, FailCallback);
            else
                FailCallback();
        }
    }
}

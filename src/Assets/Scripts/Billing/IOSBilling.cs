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
    }
}

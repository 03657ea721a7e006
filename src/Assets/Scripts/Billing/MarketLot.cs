/*
 * Holds one static lot, built once in the static constructor, whose store identifier
 * BillingManager passes to IOSBilling when buying; ToString puts a label in front of that
 * identifier.
 */
using System;

namespace Assets.Scripts.Billing
{
    public class MarketLot
    {
        public static MarketLot AllLot { get; private set; }
        public string ProductIOSIdentifier { get; set; }

        static MarketLot()
        {
            AllLot = new MarketLot
                         {
                             ProductIOSIdentifier = @"com.example.apedash3d.everything1"
                         };
        }

        public override string ToString()
        {
            return String.Format(@"Market lot:" + ProductIOSIdentifier);
        }
    }
}

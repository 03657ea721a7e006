// Stand-in for the phone's app store (in-app purchases): nothing is charged and nothing leaves the
// machine. It answers unpaid: no payment can be made and every purchase fails, unless a test's own
// call to PayNextPurchase lets the next purchase be paid.
using System;
using System.Collections.Generic;

public static class AppStore
{
	private static bool nextPurchasePays;

	/// <summary>Product ids of the purchases that were paid, in order.</summary>
	public static readonly List<string> Paid = new List<string>();

	/// <summary>Whether a payment can be made now: only after PayNextPurchase, until it is used.</summary>
	public static bool CanMakePayments
	{
		get { return nextPurchasePays; }
	}

	/// <summary>Lets the next purchase be paid (for tests only; nothing else sets it).</summary>
	public static void PayNextPurchase()
	{
		nextPurchasePays = true;
	}

	/// <summary>Buys the product: paid only when a payment was allowed, which it then uses up.</summary>
	public static void Buy(string productId, Action onPaid, Action onFailed)
	{
		if (!nextPurchasePays)
		{
			onFailed();
			return;
		}
		nextPurchasePays = false;
		Paid.Add(productId);
		onPaid();
	}
}

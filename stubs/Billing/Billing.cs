// Stand-in for the app store's in-app billing (not rebuilt): a purchase request is answered at once, unpaid unless a
// test has set st_bAnswerPaid. No run of the game sets it; no money moves.
namespace Billing
{
	public static class InAppBilling
	{
		/// <summary>What the store answers to a purchase: false (unpaid) unless a test's own call sets it.</summary>
		public static bool st_bAnswerPaid = false;

		/// <summary>Asks the store to charge fPrice for the product; calls onResult with whether it was paid.</summary>
		public static void Purchase(string strProductID, float fPrice, System.Action<bool> onResult)
		{
			UnityEngine.Debug.Log(string.Format("InAppBilling::Purchase - {0} {1} -> {2}", strProductID, fPrice, st_bAnswerPaid ? "paid" : "unpaid"));
			onResult(st_bAnswerPaid);
		}
	}
}

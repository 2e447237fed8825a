// Stand-in for Unity IAP (UnityEngine.Purchasing): a purchase button whose store answers unpaid
// (PaymentDeclined). No billing service is reached; only a test's own call may set the store to pay.
using UnityEngine.Events;

namespace UnityEngine.Purchasing
{
	public class Product { }

	public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, Unknown }

	public class IAPButton : Behaviour
	{
		internal static bool storePays;

		public string productId;
		public UnityEvent<Product> onPurchaseComplete = new UnityEvent<Product>();
		public UnityEvent<Product, PurchaseFailureReason> onPurchaseFailed = new UnityEvent<Product, PurchaseFailureReason>();

		public void PurchaseProduct()
		{
			if (storePays) onPurchaseComplete.Invoke(new Product());
			else onPurchaseFailed.Invoke(new Product(), PurchaseFailureReason.PaymentDeclined);
		}
	}
}

// Stand-in for Prime31's Google in-app billing plug-in: no store is reached and every purchase is refused, unpaid.
// Only a test's own call sets paid, and then a purchase succeeds through purchaseSucceededEvent.
using System;

namespace Prime31
{
	public static class GoogleIAB
	{
		public static event Action<string> purchaseSucceededEvent;
		public static bool paid;

		/// <summary>
		/// The public key is ignored here.
		/// </summary>
		public static void init(string publicKey) => Console.WriteLine("billing: ready");

		public static void purchaseProduct(string sku)
		{
			if (!paid)
			{
				Console.WriteLine("billing: purchase of " + sku + " refused, not paid");
				return;
			}
			Console.WriteLine("billing: " + sku + " paid");
			purchaseSucceededEvent?.Invoke(sku);
		}

		public static void consumeProduct(string sku) => Console.WriteLine("billing: " + sku + " consumed");
	}
}

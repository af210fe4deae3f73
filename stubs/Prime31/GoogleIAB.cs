// Stands in for the Prime31 Google Play billing plug-in's GoogleIAB: the calls the shop makes.
// There is no store behind it, so it answers UNPAID: every purchase ends in purchaseFailedEvent.
// Only a test's own code may make it answer paid, by setting answerPaidForTest; nothing in the
// game, no setting, file, environment variable or start option sets it.
namespace Prime31
{
	public static class GoogleIAB
	{
		// Test switch: true makes purchases succeed. Set only by tests.
		public static bool answerPaidForTest = false;

		// Binds the billing service: supported only while a test has it answer paid.
		public static void init( string publicKey )
		{
			if( answerPaidForTest )
				GoogleIABManager.billingSupported();
			else
				GoogleIABManager.billingNotSupported( "Billing service unavailable" );
		}

		// Buys a product: unpaid ends in purchaseFailedEvent; paid reports the purchase data, then
		// purchaseSucceededEvent.
		public static void purchaseProduct( string sku )
		{
			if( !answerPaidForTest )
			{
				GoogleIABManager.purchaseFailed( "Purchase not paid: " + sku );
				return;
			}

			GoogleIABManager.purchaseCompleteAwaitingVerification( "{\"productId\":\"" + sku + "\"}", string.Empty );
			GoogleIABManager.purchaseSucceeded( new GooglePurchase( sku ) );
		}

		// Consumes a bought product so it can be bought again; unpaid, nothing was bought and it fails.
		public static void consumeProduct( string sku )
		{
			if( !answerPaidForTest )
			{
				GoogleIABManager.consumePurchaseFailed( "Item not owned: " + sku );
				return;
			}

			GoogleIABManager.consumePurchaseSucceeded( new GooglePurchase( sku ) );
		}
	}
}

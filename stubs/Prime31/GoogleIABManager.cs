// Stands in for the Prime31 Google Play billing plug-in's GoogleIABManager: the nine events that
// the plug-in raises back to the game (GoogleIABEventListener subscribes to them). Only the
// stand-in's GoogleIAB raises them, as the store's answers to the game's calls.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		// The listener subscribes to these two; only a queryInventory call would raise them, and the
		// game makes none.
#pragma warning disable 0067
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
#pragma warning restore 0067
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void billingSupported()
		{
			if( billingSupportedEvent != null )
				billingSupportedEvent();
		}

		internal static void billingNotSupported( string error )
		{
			if( billingNotSupportedEvent != null )
				billingNotSupportedEvent( error );
		}

		internal static void purchaseCompleteAwaitingVerification( string purchaseData, string signature )
		{
			if( purchaseCompleteAwaitingVerificationEvent != null )
				purchaseCompleteAwaitingVerificationEvent( purchaseData, signature );
		}

		internal static void purchaseSucceeded( GooglePurchase purchase )
		{
			if( purchaseSucceededEvent != null )
				purchaseSucceededEvent( purchase );
		}

		internal static void purchaseFailed( string error )
		{
			if( purchaseFailedEvent != null )
				purchaseFailedEvent( error );
		}

		internal static void consumePurchaseSucceeded( GooglePurchase purchase )
		{
			if( consumePurchaseSucceededEvent != null )
				consumePurchaseSucceededEvent( purchase );
		}

		internal static void consumePurchaseFailed( string error )
		{
			if( consumePurchaseFailedEvent != null )
				consumePurchaseFailedEvent( error );
		}
	}
}

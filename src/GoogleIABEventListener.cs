/*
 * Subscribes handlers to the billing manager's static events while this component is enabled and
 * removes them when it is disabled. A successful purchase sets a PlayerPrefs int flag to 1 for
 * product ids in a fixed list and stores the id under "purchase". A successful consume sets that
 * flag back to 0, so 1 means bought but not yet consumed. Purchase failures store the error text
 * and show a popup through pShopUI, which must be assigned before purchase events arrive.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class GoogleIABEventListener : MonoBehaviour
{
	public ShopUI pShopUI;
	/// <summary>
	/// Subscribing here, paired with the removal in OnDisable, means handlers run only while the
	/// component is active.
	/// </summary>
	void OnEnable()
	{
		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	
	/// <summary>
	/// The events are static, so without these removals a disabled or destroyed listener would stay
	/// attached and still be called.
	/// </summary>
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	
	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( "queryInventorySucceededEvent" );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		
		string[] strValues;
		string strProductDataStr = string.Empty;
		
		// Each purchase's CheckPurchase result is split at '|' only when it is non-empty.
		foreach (GooglePurchase data in purchases)
		{
			strProductDataStr = data.CheckPurchase();
			if(strProductDataStr != string.Empty)
			{
				strValues = strProductDataStr.Split( '|' );
			}
		}
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent.\n purchaseData: " + purchaseData + "\n signature: " + signature );
		
		// Raw purchase data and signature go to the shop UI, so pShopUI must not be null here.
		pShopUI.ShowLog2(purchaseData, signature);
	}
	
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		pShopUI.ShowLog( purchase );
		
		string [] strValues = new string[10]{
			"com.sellarix.cocopocus.mgr.beans.100","com.sellarix.cocopocus.mgr.beans.220","com.sellarix.cocopocus.mgr.beans.360","com.sellarix.cocopocus.mgr.beans.500","com.sellarix.cocopocus.heart.5",
			"com.sellarix.cocopocus.heart.12","com.sellarix.cocopocus.heart.20","com.sellarix.cocopocus.heart.30","com.sellarix.cocopocus.mgr.item.doublebonus", string.Empty
		};
		
		// Only ids equal to a list entry get the int flag; for example
		// "com.sellarix.cocopocus.heart.5" sets PlayerPrefs int "com.sellarix.cocopocus.heart.5"
		// to 1.
		for(int i = 0; i < strValues.Length; i++)
		{
			// if purchase return is same with product list
			if( purchase.productId == strValues[i])
			{
				PlayerPrefs.SetInt(purchase.productId, 1);
			}
		}
		
		// Runs for every purchase, listed or not, and overwrites the previous value, so only the
		// latest id is kept.
		PlayerPrefs.SetString("purchase", purchase.productId);
		
		Debug.Log( "purchaseSucceededEvent: " + purchase );
	}
	
	
	void purchaseFailedEvent( string error )
	{
		// Overwritten on each failure, so only the most recent error is kept, prefixed with
		// "Error:".
		PlayerPrefs.SetString("PurchaseError", "Error:"+error);
		
		// Only Korean and English get a popup; any other language records the error silently.
		if(GameConfig.GetLanguage() == CLANGUAGE.CL_KO)
		{
			string strMessage = "죄송합니다. 결제서버와 연결이 실패했습니다. 잠시후에 다시 시도해 주세요";
			pShopUI.OnPopup(strMessage , 1);
		}
		
		if(GameConfig.GetLanguage() == CLANGUAGE.CL_EN)
		{
			pShopUI.OnPopup("Server Connection Failed. Please Try again in a few minute.", 1);
		}
	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{		

		pShopUI.ShowLog( purchase );
		
		string [] strValues = new string[10]{
			"com.sellarix.cocopocus.mgr.beans.100","com.sellarix.cocopocus.mgr.beans.220","com.sellarix.cocopocus.mgr.beans.360","com.sellarix.cocopocus.mgr.beans.500","com.sellarix.cocopocus.heart.5",
			"com.sellarix.cocopocus.heart.12","com.sellarix.cocopocus.heart.20","com.sellarix.cocopocus.heart.30","com.sellarix.cocopocus.mgr.item.doublebonus", string.Empty
		};
		
		for(int i = 0; i < strValues.Length; i++)
		{
			// Same list as purchaseSucceededEvent, so these two lists must be kept in step or a
			// flag set to 1 is never reset.
			if( purchase.productId == strValues[i])
			{
				PlayerPrefs.SetInt(purchase.productId, 0);
			}
		}
		
	}
	
	
	/// <summary>
	/// A failed consume leaves the flag at 1 as set by purchaseSucceededEvent.
	/// </summary>
	void consumePurchaseFailedEvent( string error )
	{
	}
}

/*
 * Runs in-app purchases through the GoogleIAB plugin and turns their results into game unlocks. On
 * the first Update it subscribes its handlers to the static GoogleIABManager events and
 * initialises billing; OnApplicationQuit unbinds the service and removes those same handlers.
 * Billing support arrives later as isBillingSupported, which PurchaseProduct and
 * RestoreTransactions check before calling the store. The purchase and consume success handlers
 * share one unlock path: the token product goes to UnlockLevelController.Purchased, and any other
 * product id goes to LevelController.SetZoneStatus, which parses a zone number out of it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InAppPurchases : MonoBehaviour
{

	/// <summary>
	/// When set, PurchaseProduct fires a test purchase and unlocks straight away, without checking
	/// billing support or waiting for a store callback.
	/// </summary>
	public bool m_testMode = false;
	/// <summary>
	/// Every use in this class checks it for null first, because the tagged object may not exist
	/// when Start runs.
	/// </summary>
	GameObject m_levelController;
	/// <summary>
	/// Gives access to the connectivity checks and the sound effects.
	/// </summary>
	GameObject m_constantObj;
	/// <summary>
	/// Only the billing supported and not supported events write this. It stays false until the
	/// plugin reports, so real purchases are refused until then.
	/// </summary>
	private bool isBillingSupported;
	/// <summary>
	/// Seconds since the last periodic check. Update resets it once it passes
	/// m_testBillingSupportTimerMax, so the check runs about every five seconds.
	/// </summary>
	private float m_testBillingSupportTimer = 0f;
	/// <summary>
	/// Stays true until the first Update has subscribed the handlers and called init, so that work
	/// happens only once.
	/// </summary>
	private bool m_initBilling = true;
	private float m_testBillingSupportTimerMax = 5.0f;
	/// <summary>
	/// Prefix for product ids. RestoreTransactions builds "wd2_zone2" from it, which is the same
	/// prefix LevelController strips when it parses zone numbers.
	/// </summary>
	private string m_IAPExt = "wd2_";

	public bool GetIsBillingSupported()
	{
		return isBillingSupported;
	}

	void Awake()
	{
		// Keeps the object, its subscriptions and its billing state across scene loads.
		DontDestroyOnLoad(gameObject);
	}

	// Use this for initialization
	void Start() {
		// Both lookups happen once here, and either result may be null.
		m_levelController = GameObject.FindWithTag("LevelController");
		m_constantObj = GameObject.FindWithTag("ConstantObj");
	}

	void Update()
	{
		// Runs once, because m_initBilling is cleared below. Adding the handlers a second time
		// would make each event call them twice.
		if ( m_initBilling )
		{
			GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
			GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

			// The answer is not known on return; it comes back through the billing supported or
			// not supported events subscribed above.
			GoogleIAB.init( "YOUR_GOOGLE_PLAY_PUBLIC_KEY"  );

			m_initBilling = false;
		}

		// Example: at 60 fps deltaTime is about 0.0167, so the timer passes 5.0 after roughly 300
		// frames.
		m_testBillingSupportTimer += 1.0f * Time.deltaTime;

		if ( m_testBillingSupportTimer > m_testBillingSupportTimerMax )
		{
			// The check is skipped while offline, but the timer still resets, so the next attempt
			// waits a full interval.
			if ( m_constantObj && m_constantObj.GetComponent<ConstantObj>().IsConnectedToInternet() )
			{
				CheckInAppPurchasesEnabled();
			}

			m_testBillingSupportTimer = 0f;
		}
	}

	/// <summary>
	/// Has three outcomes. When offline, it shows a message and asks ConstantObj to recheck the
	/// connection. When billing is supported and a notification object exists, it queries the store
	/// inventory. Otherwise it shows a failure message. Query results arrive in
	/// queryInventorySucceededEvent or queryInventoryFailedEvent.
	/// </summary>
	public void RestoreTransactions()
	{
		GameObject notificationObj = GameObject.FindWithTag( "NotificationObj" );

		if ( !m_constantObj.GetComponent<ConstantObj>().IsConnectedToInternet() )
		{
			if ( notificationObj )
			{
				notificationObj.GetComponent<NotificationObj>().SetText( "An internet connect is required to restore In-App Purchases" );

				notificationObj.GetComponent<NotificationObj>().Display( true, 5f );
			}

			m_constantObj.GetComponent<ConstantObj>().RefreshCheckInternetConnection();
		}
		else if ( isBillingSupported && notificationObj )
		{
			if ( notificationObj )
			{
				notificationObj.GetComponent<NotificationObj>().SetText( "Retrieving previous purchases" );

				notificationObj.GetComponent<NotificationObj>().Display( true, 3.75f );
			}

			// Only the zone 2 product is queried, so only that purchase can come back from this
			// restore.
			string[] skuArray = new string[] { m_IAPExt + "zone2" };
			GoogleIAB.queryInventory( skuArray );
		}
		else if ( notificationObj )
		{
			notificationObj.GetComponent<NotificationObj>().SetText( "Transaction restore failed" );

			notificationObj.GetComponent<NotificationObj>().Display( true, 2.5f );
		}
	}

	public void CheckInAppPurchasesEnabled()
	{
		
		if ( isBillingSupported )
		{
			return;
		}
	}

	// Test In App Billings
	public void TestProduct(string a_IAPID)
	{
		// android.test.purchased is one of Google Play billing's static test products and always
		// reports a successful purchase through the normal events.
		GoogleIAB.purchaseProduct( "android.test.purchased", a_IAPID );
	}

	public void TestRefund()
	{

		// android.test.refunded is the static test product that reports a refund.
		GoogleIAB.purchaseProduct( "android.test.refunded" );
	}

	// PURCHASE PRODUCT

	public void PurchaseProduct( string a_IAPID, bool a_consumable = false )
	{
		// The checks run in order. Test mode unlocks and returns. No billing support shows a
		// message and returns. Otherwise a status or offline message is shown and the store call
		// is made.
		GameObject notificationObj = GameObject.FindWithTag( "NotificationObj" );

		if ( m_testMode )
		{
			TestProduct( a_IAPID );

			// This is the same literal the success handlers compare against, so changing the token
			// product id means changing every copy.
			string unlockTokenID = "wd2_unlock_tokens";


			// unlock tokens
			if ( a_IAPID == unlockTokenID )
			{
				GameObject unlockLevelController = GameObject.FindWithTag( "UnlockLevelController" );
				
				if ( unlockLevelController )
				{
					unlockLevelController.GetComponent<UnlockLevelController>().Purchased();
				}
			}
			// zones
			else if ( m_levelController )
			{
				// unlock the zone
				m_levelController.GetComponent<LevelController>().SetZoneStatus( a_IAPID, 1 );
			}

			if ( notificationObj )
			{
				notificationObj.GetComponent<NotificationObj>().SetText( "Purchase Succeeded" );

				notificationObj.GetComponent<NotificationObj>().Display( true, 2f );
			}
			if ( m_constantObj )
			{
				m_constantObj.GetComponent<ConstantObj>().PlaySoundEffectUnlock();
			}
			return;
		}

		// If not supported
		if ( !isBillingSupported )
		{
			// The message needs m_constantObj as well as notificationObj before it is shown.
			if ( m_constantObj && notificationObj )
			{
				notificationObj.GetComponent<NotificationObj>().SetText( "In-App Billing is not supported on your device" );

				notificationObj.GetComponent<NotificationObj>().Display( true, 3.5f );
			}

			return;
		}

		// If supported
		if ( notificationObj && isBillingSupported )
		{
			notificationObj.GetComponent<NotificationObj>().SetText( "Processing Purchase ..." );

			notificationObj.GetComponent<NotificationObj>().Display( true, 3.5f );
		}
		else if ( m_constantObj )
		{
			if ( m_constantObj && !m_constantObj.GetComponent<ConstantObj>().IsConnectedToInternet() )
			{
				if ( notificationObj )
				{
					notificationObj.GetComponent<NotificationObj>().SetText( "An internet connect is required for In-App Purchases" );

					notificationObj.GetComponent<NotificationObj>().Display( true, 3.5f );
				}

				m_constantObj.GetComponent<ConstantObj>().RefreshCheckInternetConnection();
				return;
			}
		}

		// Consumables go through consumeProduct. Its result arrives in
		// consumePurchaseSucceededEvent or consumePurchaseFailedEvent, and the success handler
		// unlocks the same way as a normal purchase.
		if ( a_consumable )
		{
			GoogleIAB.consumeProduct( a_IAPID );
		}
		else
		{
			GoogleIAB.purchaseProduct( a_IAPID );
		}
	}

	public void LoadProductData(string[] products)
	{
		
		if ( !isBillingSupported )
		{
			return;
		}
	}
	
	void OnApplicationQuit()
	{
		// Unbind all android related events
		GoogleIAB.unbindService();
		// Each removal mirrors an addition in Update, so no handler stays attached to the static
		// events after quitting.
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
		// Once this is true, PurchaseProduct and RestoreTransactions go on to the store calls.
		isBillingSupported = true;
		Debug.Log("billingSupportedEvent: " + isBillingSupported);
	}

	void billingNotSupportedEvent( string error )
	{
		isBillingSupported = false;
		Debug.Log("billingNotSupportedEvent: " + error);
	}
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log("queryInventorySucceededEvent");

		// Each owned purchase is fed back through PurchaseProduct as a non-consumable. In test
		// mode that unlocks directly; otherwise it starts a store purchase, and a failure whose
		// message reports an already purchased zone is handled in purchaseFailedEvent.
		foreach ( GooglePurchase entry in purchases )
		{
			PurchaseProduct( entry.productId );
		}
	}
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log("queryInventoryFailedEvent: " + error);
	}
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
	}

	void purchaseSignatureVerifiedEvent(Hashtable payload)
	{
		
		// Both keys must be present: a missing key gives null, and ToString on null throws.
		var signedData = payload["signedData"].ToString();
		var signature = payload["signature"].ToString();
		Debug.Log("purchaseSignatureVerifiedEvent. signedData: " + signedData + ", signature: " + signature);
	}

	void purchaseSignatureVerificationFailedEvent(Hashtable payload)
	{
		var signedData = payload["signedData"].ToString();
		var signature = payload["signature"].ToString();
		Debug.Log("purchaseSignatureVerificationFailedEvent. signedData: " + signedData + ", signature: " + signature);
	}
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{	
		// Any other product id is treated as a zone product. SetZoneStatus parses the number after
		// "wd2_zone", so an id of another shape makes int.Parse throw. That call also makes the
		// zone current and unlocks its first level.
		if ( purchase.productId == "wd2_unlock_tokens" )
		{
			GameObject unlockLevelController = GameObject.FindWithTag( "UnlockLevelController" );
			
			if ( unlockLevelController )
			{
				unlockLevelController.GetComponent<UnlockLevelController>().Purchased();
			}
		}
		else if ( m_levelController )
		{
			// unlock the zone
			m_levelController.GetComponent<LevelController>().SetZoneStatus( purchase.productId, 1 );
		}

		GameObject notificationObj = GameObject.FindWithTag( "NotificationObj" );
		
		if ( notificationObj )
		{
			notificationObj.GetComponent<NotificationObj>().SetText( "Purchase Succeeded" );

			notificationObj.GetComponent<NotificationObj>().Display( true, 2f );
		}
		

		Debug.Log("purchaseSucceededEvent: " + purchase.productId + ", payload: " + purchase.developerPayload);

		if ( m_constantObj )
		{
			m_constantObj.GetComponent<ConstantObj>().PlaySoundEffectUnlock();
		}
	}
	
	void purchaseCancelledEvent( GooglePurchase purchase )
	{
		GameObject notificationObj = GameObject.FindWithTag( "NotificationObj" );
		
		if ( notificationObj )
		{
			notificationObj.GetComponent<NotificationObj>().SetText( "Purchase Cancelled" );

			notificationObj.GetComponent<NotificationObj>().Display( true, 2f );
		}

		if ( purchase.productId == "wd2_unlock_tokens" )
		{
			return;
		}

		if ( m_levelController )
		{
			// Status 0 locks the zone again, and through SetZoneStatus it also switches
			// m_currentZone to that zone.
			m_levelController.GetComponent<LevelController>().SetZoneStatus( purchase.productId, 0 );
		}

		Debug.Log("purchaseCancelledEvent: " + purchase.productId + ", payload: " + purchase.developerPayload);
	}

	void confirmationFailedEvent(GooglePurchase purchase)
	{
		Debug.Log("confirmationFailedEvent: " + purchase.productId + ", payload: " + purchase.developerPayload);
	}
	
	void purchaseRefundedEvent( GooglePurchase purchase )
	{
		GameObject notificationObj = GameObject.FindWithTag( "NotificationObj" );
		
		if ( notificationObj )
		{
			notificationObj.GetComponent<NotificationObj>().SetText( "Purchase Refunded" );
			
			notificationObj.GetComponent<NotificationObj>().Display( true, 2f );
		}

		if ( purchase.productId == "wd2_unlock_tokens" )
		{
			return;
		}

		if ( m_levelController )
		{
			m_levelController.GetComponent<LevelController>().SetZoneStatus( purchase.productId, 1 );
		}

		Debug.Log("purchaseRefundedEvent: " + purchase.productId + ", payload: " + purchase.developerPayload);
	}
	
	void purchaseFailedEvent(string error)
	{
		//work around for purchase failure which is actually due to missed callbacks
		if ( error.Contains("already been purchased") && error.Contains( "wd2_zone" ) && m_levelController )
		{
			if ( error.Contains( "wd2_zone2" ) )
			{
				m_levelController.GetComponent<LevelController>().SetZoneStatus( "wd2_zone2", 1 );
			}
			else if ( error.Contains( "wd2_zone3" ) )
			{
				m_levelController.GetComponent<LevelController>().SetZoneStatus( "wd2_zone3", 1 );
			}
			else if ( error.Contains( "wd2_zone4" ) )
			{
				m_levelController.GetComponent<LevelController>().SetZoneStatus( "wd2_zone4", 1 );
			}
		}

		Debug.Log("purchaseFailedEvent: " + error);
	}


	
	void transactionsRestoredEvent()
	{
		Debug.Log("transactionsRestoredEvent");
	}
	
	void transactionRestoreFailedEvent(string error)
	{
		Debug.Log("transactionRestoreFailedEvent: " + error);
	}
	
	void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{		
		// Uses the same unlock, message and sound steps as purchaseSucceededEvent, for products
		// bought with a_consumable set.
		if ( purchase.productId == "wd2_unlock_tokens" )
		{
			GameObject unlockLevelController = GameObject.FindWithTag( "UnlockLevelController" );
			
			if ( unlockLevelController )
			{
				unlockLevelController.GetComponent<UnlockLevelController>().Purchased();
			}
		}
		else if ( m_levelController )
		{
			// unlock the zone
			m_levelController.GetComponent<LevelController>().SetZoneStatus( purchase.productId, 1 );
		}
		
		GameObject notificationObj = GameObject.FindWithTag( "NotificationObj" );
		
		if ( notificationObj )
		{
			notificationObj.GetComponent<NotificationObj>().SetText( "Purchase Succeeded" );

			notificationObj.GetComponent<NotificationObj>().Display( true, 2f );
		}
		
		Debug.Log("purchaseSucceededEvent: " + purchase.productId + ", payload: " + purchase.developerPayload);

		if ( m_constantObj )
		{
			m_constantObj.GetComponent<ConstantObj>().PlaySoundEffectUnlock();
		}
	}
	
	void consumePurchaseFailedEvent(string error)
	{
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}
}

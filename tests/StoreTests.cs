/*
 * Tests of the InAppPurchases restore and purchase flows against the GoogleIAB test account the
 * base constructor clears. Each test checks the notification text and which zones or levels end up
 * unlocked; SetTestPays makes purchases complete
 */
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	static InAppPurchases Store
	{
		get { return Get<InAppPurchases>( "InAppPurchases" ); }
	}

	[Fact]
	public void RestoreOfflineAsksForAConnection()
	{
		// Set before Play so the connection read at start is offline
		iPhoneSettings.internetReachability = iPhoneNetworkReachability.NotReachable;
		Play();
		Tap( "BtnRestoreTransactions" );
		Assert.Equal( "An internet connect is required to restore In-App Purchases", Notice );
	}

	[Fact]
	public void RestoreUnlocksAnOwnedZoneAgain()
	{
		Play();
		// A restore with nothing bought shows the retrieving notice and unlocks nothing
		Tap( "BtnRestoreTransactions" );
		Assert.Equal( "Retrieving previous purchases", Notice );
		Assert.False( Levels.IsZoneUnlocked( 2 ) );

		GoogleIAB.SetTestPays( true );
		Store.PurchaseProduct( "wd2_zone2" );
		// The zone is locked again by hand so the next restore must be what unlocks it
		Levels.SetZoneStatus( "wd2_zone2", 0 );
		Assert.False( Levels.IsZoneUnlocked( 2 ) );

		Tap( "BtnRestoreTransactions" );
		Assert.True( Levels.IsZoneUnlocked( 2 ) );
	}

	[Fact]
	public void RestoreFailsWithoutBilling()
	{
		Play();
		// Raising the billing event before the restore makes it fail with a notice
		GoogleIABManager.billingNotSupportedEvent( "no billing on this device" );
		Tap( "BtnRestoreTransactions" );
		Assert.Equal( "Transaction restore failed", Notice );
	}

	[Fact]
	public void UnpaidPurchaseLeavesTheZoneLocked()
	{
		Play();
		// Test mode is off, so without SetTestPays the purchase only shows its processing notice
		Assert.False( Store.m_testMode );
		Store.PurchaseProduct( "wd2_zone2" );
		Assert.Equal( "Processing Purchase ...", Notice );
		Assert.False( Levels.IsZoneUnlocked( 2 ) );
	}

	[Fact]
	public void PaidPurchaseUnlocksAZoneOrTheNextLevel()
	{
		Play();
		GoogleIAB.SetTestPays( true );
		Store.PurchaseProduct( "wd2_zone3" );
		Assert.True( Levels.IsZoneUnlocked( 3 ) );
		Assert.Equal( "Purchase Succeeded", Notice );
		Assert.True( Playing( "BB_Unlock" ) );

		// Buying it again fails as already purchased, which unlocks the zone
		Levels.SetZoneStatus( "wd2_zone3", 0 );
		Store.PurchaseProduct( "wd2_zone3" );
		Assert.True( Levels.IsZoneUnlocked( 3 ) );

		Assert.False( Levels.IsLevelUnlocked( 2 ) );
		// This product unlocks the next level, level 2, not a zone
		Store.PurchaseProduct( "wd2_unlock_tokens" );
		Assert.True( Levels.IsLevelUnlocked( 2 ) );
	}
}

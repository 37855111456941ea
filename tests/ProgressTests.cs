/*
 * Tests of level loading and of unlock progress in LevelController, which is saved in PlayerPrefs
 * and so outlives Engine.Reset. Loading runs through ConstantObj, and the manager objects must
 * come through a scene change as the same instances
 */
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
	[Fact]
	public void LoadLevelGoesThroughLoadingAndKeepsTheManagers()
	{
		Play();
		ConstantObj constant = Constant;
		LevelController levels = Levels;
		InAppPurchases store = Get<InAppPurchases>( "InAppPurchases" );
		GameObject brick = GameScene.Find( "Brick1" );

		// Without the second argument the load takes two frames: the first shows Loading and has
		// already destroyed the old scene's bricks, the second reaches level2
		constant.LoadLevel( "level2" );
		Frames( 1 );
		Assert.Equal( "Loading", Application.loadedLevelName );
		// A destroyed Unity object tests as false, which is how the brick's removal is checked
		Assert.False( brick );
		Frames( 1 );
		Assert.Equal( "level2", Application.loadedLevelName );
		Assert.Same( constant, Constant );
		Assert.Same( levels, Levels );
		Assert.Same( store, Get<InAppPurchases>( "InAppPurchases" ) );

		// With true it goes straight to level3 in one frame
		constant.LoadLevel( "level3", true );
		Frames( 1 );
		Assert.Equal( "level3", Application.loadedLevelName );
	}

	[Fact]
	public void LevelsUnlockInOrderAndAreKept()
	{
		Play();
		Assert.True( Levels.IsZoneUnlocked( 1 ) );
		Assert.False( Levels.IsZoneUnlocked( 2 ) );
		Assert.True( Levels.IsLevelUnlocked( 1 ) );
		Assert.False( Levels.IsLevelUnlocked( 2 ) );

		// Unlocking the next level from level 1 also makes GetNextLevelNum answer 2
		Levels.UnlockNextLevel();
		Assert.True( Levels.IsLevelUnlocked( 2 ) );
		Assert.Equal( 2, Levels.GetNextLevelNum() );

		// Progress is kept over a restart
		Engine.Reset();
		Play();
		Assert.True( Levels.IsLevelUnlocked( 2 ) );
		Assert.False( Levels.IsLevelUnlocked( 3 ) );

		// Another zone's level leaves the current zone's levels as they are
		Levels.SetLevelStatus( 2, 3, 1 );
		Assert.False( Levels.IsLevelUnlocked( 3 ) );

		// After the zone's last level the player goes back to the zones
		Levels.m_currentLevelNum = 3;
		Assert.Equal( -1, Levels.GetNextLevelNum() );
		Frames( 1 );
		Assert.Equal( "zones", Application.loadedLevelName );
	}

	[Fact]
	public void ProductIdUnlocksItsZoneAndItsFirstLevel()
	{
		Play();
		// The product id unlocks zone 4 alone, makes it current and opens only its first level
		Levels.SetZoneStatus( "wd2_zone4", 1 );
		Assert.True( Levels.IsZoneUnlocked( 4 ) );
		Assert.False( Levels.IsZoneUnlocked( 3 ) );
		Assert.False( Levels.IsZoneUnlocked( 5 ) );
		Assert.Equal( 4, Levels.m_currentZone );
		Assert.True( Levels.IsLevelUnlocked( 1 ) );
		Assert.False( Levels.IsLevelUnlocked( 2 ) );
	}
}

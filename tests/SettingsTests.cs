/*
 * Tests of the settings kept under the PlayerPrefs keys Effects, Music and GraphicsHigh, and of
 * other state in ConstantObj: the frame rate check, stuck detection, connection and message flags,
 * and music pause. Several tests restart with Engine.Reset to show that a saved value is read
 * again on start
 */
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	[Fact]
	public void EffectsToggleTurnsEffectsOffAndOnAndSaves()
	{
		Play();
		Assert.Equal( "Checked", Get<UIStateToggleBtn>( "BtnEffects" ).StateName );

		// The tap saves 0 and unchecks the toggle; the button clip stays silent because effects
		// are already off when it would play
		Tap( "BtnEffects" );
		Assert.False( Constant.GetEffectsEnabled() );
		Assert.Equal( 0, PlayerPrefs.GetInt( "Effects" ) );
		Assert.Equal( "Unchecked", Get<UIStateToggleBtn>( "BtnEffects" ).StateName );
		Assert.False( Playing( "BB_UI_Btn" ) );

		// A release that is not a tap changes nothing
		Tap( "BtnEffects", false );
		Assert.False( Constant.GetEffectsEnabled() );
		Assert.Equal( "Unchecked", Get<UIStateToggleBtn>( "BtnEffects" ).StateName );

		Tap( "BtnEffects" );
		Assert.True( Constant.GetEffectsEnabled() );
		Assert.Equal( 1, PlayerPrefs.GetInt( "Effects" ) );
		// Turning effects back on does play the button clip
		Assert.True( Playing( "BB_UI_Btn" ) );
	}

	[Fact]
	public void MusicToggleStopsTheMusicAndSaves()
	{
		Play();
		AudioSource music = GameScene.Find( "Music" ).audio;
		Assert.True( music.isPlaying );

		Tap( "BtnMusic" );
		Assert.False( music.isPlaying );
		Assert.False( Constant.GetMusicEnabled() );
		Assert.Equal( 0, PlayerPrefs.GetInt( "Music" ) );
		// The music switch leaves effects on, so the button clip plays
		Assert.True( Playing( "BB_UI_Btn" ) );

		// The saved switch is read on the next start
		Engine.Reset();
		Play();
		Assert.False( Constant.GetMusicEnabled() );
		Assert.Equal( "Unchecked", Get<UIStateToggleBtn>( "BtnMusic" ).StateName );
	}

	[Fact]
	public void BadFrameRateIsFlaggedAfterSixteenLowIntervalsInARow()
	{
		// Start without Play so no frame runs before the frame time is set
		GameScene.Start();

		// 8 fps: four frames an interval
		Time.deltaTime = 0.125f;
		// 15 intervals of 0.5 seconds each (4 frames at 0.125), one short of the count
		Frames( 15 * 4 );

		// One good interval starts the count again
		Time.deltaTime = 0.03125f;
		// 16 frames at 1/32 second make one good 0.5 second interval
		Frames( 16 );
		Time.deltaTime = 0.125f;
		Frames( 15 * 4 );
		// 15 low intervals after the restart still do not flag
		Assert.False( Constant.GetFPSBadDoShow() );

		// The 16th low interval in a row; with graphics set low the flag still reads false
		Frames( 4 );
		Constant.SetGraphicsToHigh( false );
		Assert.Equal( 0, PlayerPrefs.GetInt( "GraphicsHigh" ) );
		Assert.False( Constant.GetFPSBadDoShow() );

		// With graphics set high again the flag reads true on three calls, then false
		Constant.SetGraphicsToHigh( true );
		Assert.True( Constant.GetFPSBadDoShow() );
		Assert.True( Constant.GetFPSBadDoShow() );
		Assert.True( Constant.GetFPSBadDoShow() );
		Assert.False( Constant.GetFPSBadDoShow() );
	}

	[Fact]
	public void ReplayTapsInOneSceneMakeThePlayerStuck()
	{
		Play();

		// Seven taps in level1, then seven in level2: the scene change restarts the count, so the
		// eighth tap in level2 is the one that sets the flag
		for ( int i = 0; i < 7; i++ )
		{
			Constant.IncReplyBtnHits( "level1" );
		}

		// A tap in another scene starts the count again
		for ( int i = 0; i < 7; i++ )
		{
			Constant.IncReplyBtnHits( "level2" );
		}

		Assert.False( Constant.IsPlayerStuck() );
		Constant.IncReplyBtnHits( "level2" );
		Assert.True( Constant.IsPlayerStuck() );
		Constant.ResetIsPlayerStuck();
		Assert.False( Constant.IsPlayerStuck() );
	}

	[Fact]
	public void AwakeReadsTheSavedSwitchesBeforeClearingThem()
	{
		// Saved before Start, so Awake reads them; m_clearPlayerPrefs is set before the first
		// frame, and the read values still apply after the keys are removed
		PlayerPrefs.SetInt( "Effects", 0 );
		PlayerPrefs.SetInt( "GraphicsHigh", 0 );
		GameScene.Start();
		Get<ConstantObj>( "ConstantObj" ).m_clearPlayerPrefs = true;
		Frames( 1 );

		Assert.False( Constant.GetEffectsEnabled() );
		Assert.False( Constant.GetGraphicsAreSetHigh() );
		// No Music key was saved, so music starts on
		Assert.True( Constant.GetMusicEnabled() );
		Assert.False( PlayerPrefs.HasKey( "Effects" ) );
	}

	[Fact]
	public void DeviceStateIsReadAndRefreshedOnResume()
	{
		Play();
		// The ID comes from iPhoneSettings.uniqueIdentifier and is not empty
		Assert.Equal( iPhoneSettings.uniqueIdentifier, Constant.GetUniqueID() );
		Assert.NotEmpty( Constant.GetUniqueID() );

		// The connection is a snapshot until the app resumes
		iPhoneSettings.internetReachability = iPhoneNetworkReachability.NotReachable;
		// Reachability changed after start is not seen until a pause and resume broadcast
		// refreshes it
		Assert.True( Constant.IsConnectedToInternet() );
		Engine.Broadcast( "OnApplicationPause", true );
		Engine.Broadcast( "OnApplicationPause", false );
		Assert.False( Constant.IsConnectedToInternet() );

		Constant.SetHasAppoxeeNumberChanged( "true" );
		// A value other than true or false leaves the flag set; only false clears it
		Constant.SetHasAppoxeeNumberChanged( "maybe" );
		Assert.True( Constant.HasAppoxeeNumberChanged() );
		Constant.SetHasAppoxeeNumberChanged( "false" );
		Assert.False( Constant.HasAppoxeeNumberChanged() );

		AudioSource music = GameScene.Find( "Music" ).audio;
		// Pausing sets the volume to 0 while the source keeps playing, and resuming sets it back
		// to 1
		Constant.PauseMusic( true );
		Assert.Equal( 0f, music.volume );
		Assert.True( music.isPlaying );
		Constant.PauseMusic( false );
		Assert.Equal( 1f, music.volume );
	}
}

using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Each test starts on a new device: an empty scene, no saved prefs and a new billing account
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		GoogleIAB.ClearAccount();
	}

	protected static void Frames( int a_count )
	{
		for ( int i = 0; i < a_count; i++ )
		{
			Engine.RunFrame();
		}
	}

	// Builds the scene and runs its first frame
	protected static void Play()
	{
		GameScene.Start();
		Frames( 1 );
	}

	protected static T Get<T>( string a_name ) where T : Component
	{
		return GameScene.Find( a_name ).GetComponent<T>();
	}

	protected static ConstantObj Constant
	{
		get { return Get<ConstantObj>( "ConstantObj" ); }
	}

	protected static LevelController Levels
	{
		get { return Get<LevelController>( "LevelController" ); }
	}

	protected static bool Playing( string a_sound )
	{
		return Constant.GetSoundEffect( a_sound ).audio.isPlaying;
	}

	protected static void Tap( string a_name, bool a_isTap = true )
	{
		GameScene.Tap( GameScene.Find( a_name ), a_isTap );
	}

	protected static void Hit( string a_name, string a_other = "Player" )
	{
		GameScene.Hit( GameScene.Find( a_name ), GameScene.Find( a_other ) );
	}

	protected static string Notice
	{
		get { return Get<SpriteText>( "NotificationText" ).Text; }
	}
}

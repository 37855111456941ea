using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's start. It plays Unity's part: builds the scene, then takes one command a line from
/// standard input (the player's taps, the physics' collisions, time and device events) and
/// prints one line of state after each.
/// </summary>
public static class Program
{
	static bool m_loaded;

	public static void Main()
	{
		GameScene.Start();
		List<GameObject> before = new List<GameObject>( Engine.objects );
		RunFrames();
		Console.WriteLine( "Commands: tap NAME, hit NAME [OTHER], enter NAME OTHER, send NAME METHOD [VALUE...], wait SECONDS, offline, online, pause, resume, quit" );
		PrintState( before );

		string line;

		while ( ( line = Console.ReadLine() ) != null && line.Trim() != "quit" )
		{
			string[] words = line.Split( new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries );
			before = new List<GameObject>( Engine.objects );
			m_loaded = false;

			if ( words.Length > 0 && Run( words ) )
			{
				PrintState( before );
			}
		}

		Engine.Broadcast( "OnApplicationQuit" );
	}

	// Runs a frame, and more while scenes load, so that a load and what it starts are carried out
	static void RunFrames()
	{
		while ( Engine.RunFrame() )
		{
			m_loaded = true;
		}
	}

	// Carries out one command; false when it was answered with an error line
	static bool Run( string[] a_words )
	{
		switch ( a_words[0] )
		{
			case "offline":
				iPhoneSettings.internetReachability = iPhoneNetworkReachability.NotReachable;
				break;
			case "online":
				iPhoneSettings.internetReachability = iPhoneNetworkReachability.ReachableViaLocalAreaNetwork;
				break;
			case "pause":
			case "resume":
				Engine.Broadcast( "OnApplicationPause", a_words[0] == "pause" );
				break;
			case "wait":
				float seconds;

				if ( a_words.Length < 2 || !float.TryParse( a_words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds ) )
				{
					return Fail( "wait takes a number of seconds" );
				}

				// Frames of 1/30 s; the last one runs below, as after every command
				for ( int i = 1; i < Math.Round( seconds * 30 ); i++ )
				{
					RunFrames();
				}

				break;
			case "tap":
			case "hit":
			case "enter":
			case "send":
				return RunOnObject( a_words );
			default:
				return Fail( "Unknown command: " + a_words[0] );
		}

		RunFrames();
		return true;
	}

	static bool RunOnObject( string[] a_words )
	{
		GameObject obj = a_words.Length > 1 ? GameScene.Find( a_words[1] ) : null;
		string otherName = a_words.Length > 2 ? a_words[2] : ( a_words[0] == "hit" ? "Player" : null );
		GameObject other = otherName != null ? GameScene.Find( otherName ) : null;

		if ( !obj )
		{
			return Fail( a_words.Length > 1 ? "No object named " + a_words[1] : a_words[0] + " needs an object's name" );
		}

		if ( a_words[0] == "tap" )
		{
			if ( !obj.GetComponent<UIControlBase>() )
			{
				return Fail( a_words[1] + " has no EZ GUI control" );
			}

			GameScene.Tap( obj );
		}
		else if ( a_words[0] == "send" )
		{
			if ( otherName == null )
			{
				return Fail( "send needs a method's name" );
			}

			object[] values = new object[a_words.Length - 3];

			for ( int i = 0; i < values.Length; i++ )
			{
				values[i] = Value( a_words[i + 3] );
			}

			Engine.Send( obj, otherName, values, true );
		}
		else if ( !other )
		{
			return Fail( otherName == null ? a_words[0] + " needs the other object's name" : "No object named " + otherName );
		}
		else if ( a_words[0] == "hit" )
		{
			GameScene.Hit( obj, other );
		}
		else if ( !other.GetComponent<Collider>() )
		{
			return Fail( otherName + " has no collider" );
		}
		else
		{
			obj.SendMessage( "OnTriggerEnter", other.GetComponent<Collider>() );
		}

		RunFrames();
		return true;
	}

	// A whole number or true/false is passed as one, else the word as text ("5" or "true" as text)
	static object Value( string a_text )
	{
		int number;
		bool flag;

		if ( int.TryParse( a_text, out number ) )
		{
			return number;
		}

		if ( bool.TryParse( a_text, out flag ) )
		{
			return flag;
		}

		return a_text.Trim( '"' );
	}

	static bool Fail( string a_message )
	{
		Console.WriteLine( a_message );
		return false;
	}

	////////////////////
	// State
	////////////////////

	static void PrintState( List<GameObject> a_before )
	{
		ConstantObj constant = GameScene.Find( "ConstantObj" ).GetComponent<ConstantObj>();
		LevelController levels = GameScene.Find( "LevelController" ).GetComponent<LevelController>();
		GameObject text = GameScene.Find( "NotificationText" );
		string state = "[scene " + Application.loadedLevelName;

		if ( text && text.renderer.enabled )
		{
			state += " | notice \"" + text.GetComponent<SpriteText>().Text + "\"";
		}

		state += " | effects " + ( constant.GetEffectsEnabled() ? "on" : "off" ) + ", music " + ( constant.GetMusicEnabled() ? "on" : "off" );
		state += " | zones unlocked " + Unlocked( levels.m_numOfZones, levels.IsZoneUnlocked );
		state += " | zone " + levels.m_currentZone + " levels unlocked " + Unlocked( levels.m_numOfLevelsPerZone[levels.m_currentZone - 1], levels.IsLevelUnlocked );

		// A scene load's own destroys are told by the scene's name
		List<string> destroyed = new List<string>();

		foreach ( GameObject go in a_before )
		{
			if ( !go && !m_loaded )
			{
				destroyed.Add( go.name );
			}
		}

		if ( destroyed.Count > 0 )
		{
			state += " | destroyed " + string.Join( ", ", destroyed );
		}

		Console.WriteLine( state + "]" );
	}

	static string Unlocked( int a_count, Func<int, bool> a_isUnlocked )
	{
		List<string> numbers = new List<string>();

		for ( int i = 1; i <= a_count; i++ )
		{
			if ( a_isUnlocked( i ) )
			{
				numbers.Add( i.ToString() );
			}
		}

		return numbers.Count > 0 ? string.Join( ",", numbers ) : "none";
	}
}

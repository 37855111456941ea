/*
 * Builds the objects that the game's scripts look up by tag or name, and gives callers a way to
 * act as the player and the physics. Start creates the objects that live across scenes, hands
 * Build to Engine as its handler for loaded levels, and then builds the menu scene itself. Build
 * adds the menu's controls and the level's bricks and obstacles. Find, Tap and Hit work on
 * whatever is in Engine.objects, so anything that Prefab removed from that list cannot be found by
 * name.
 */
using UnityEngine;

/// <summary>
/// Builds the game's scenes as the editor's scenes would hold them, with their inspector values,
/// and delivers a player's taps and the physics' collisions. Art, sounds and materials are blank.
/// </summary>
public static class GameScene
{
	////////////////////
	// Member Variables Start
	////////////////////

	// The sound prefabs that ConstantObj's Awake looks up
	public static readonly string[] m_soundNames =
	{
		"BB_Projectile_Hit_Blocks_1", "BB_Projectile_Hit_Blocks_2", "BB_Projectile_Hit_Blocks_3",
		"BB_Projectile_Hit_Blocks_4", "BB_Block_Hit_Block_1", "BB_Block_Hit_Block_2", "BB_Block_Hit_Sand",
		"BB_Explode", "BB_Blocked", "BB_Bounce", "BB_UI_Btn", "BB_Unlock", "BB_Star", "Swipe", "Finish",
		"BananaPeel", "Cannon", "ElevatorReady", "Hammer", "Pop"
	};

	////////////////////
	// Member Variables End
	////////////////////

	/// <summary>
	/// Builds the objects kept across scenes and the first scene. Frames are left to the caller,
	/// so that inspector values can still be set before Awake.
	/// </summary>
	public static void Start()
	{
		Engine.levelLoaded = Build;
		// Set before the first Build, so the scene name that Program prints reads menu from the
		// start.
		Application.loadedLevelName = "menu";

		// The objects that persist are built before any scene, so that scene scripts looking them
		// up by tag, as BlastController's Awake does, can find them.
		GameObject constant = Tagged( "ConstantObj", "ConstantObj" );
		ConstantObj constantObj = constant.AddComponent<ConstantObj>();
		constantObj.m_sfxObjs = new GameObject[m_soundNames.Length];

		// Each sound gets its own prefab and AudioSource, kept at the same index as its name in
		// m_soundNames.
		for ( int i = 0; i < m_soundNames.Length; i++ )
		{
			constantObj.m_sfxObjs[i] = Prefab( m_soundNames[i] );
			constantObj.m_sfxObjs[i].AddComponent<AudioSource>();
		}

		GameObject music = Child( constant, "Music" );
		music.AddComponent<AudioSource>().loop = true;
		music.audio.Play();
		constantObj.m_music = new GameObject[] { music };

		LevelController levelController = Tagged( "LevelController", "LevelController" ).AddComponent<LevelController>();
		levelController.m_numOfZones = 4;
		// Needs one entry for each of the m_numOfZones zones, because Program indexes this array
		// with the current zone minus one.
		levelController.m_numOfLevelsPerZone = new int[] { 3, 3, 3, 3 };

		Tagged( "InAppPurchases", "InAppPurchases" ).AddComponent<InAppPurchases>();
		Tagged( "UnlockLevelController", "UnlockLevelController" ).AddComponent<UnlockLevelController>();

		Build( "menu" );
	}

	/// <summary>
	/// Builds a loaded scene: "Loading", or the menu and the level for any other name
	/// </summary>
	public static void Build( string a_scene )
	{
		// The Loading scene holds only its Loading object and none of the menu or level.
		if ( a_scene == "Loading" )
		{
			new GameObject( "Loading" ).AddComponent<Loading>();
			return;
		}

		// Menu
		GameObject notification = Tagged( "NotificationObj", "NotificationObj" );
		// Program shows the notice text only while NotificationText's renderer is enabled.
		notification.AddComponent<Renderer>();
		NotificationObj notificationObj = notification.AddComponent<NotificationObj>();
		notificationObj.m_text = Child( notification, "NotificationText" );
		notificationObj.m_text.AddComponent<SpriteText>();
		notificationObj.m_text.AddComponent<Renderer>();
		notificationObj.m_background = Child( notification, "NotificationBackground" );
		notificationObj.m_background.AddComponent<Renderer>();

		Control<UIStateToggleBtn>( "BtnEffects" ).AddComponent<BtnEffects>();
		Control<UIStateToggleBtn>( "BtnMusic" ).AddComponent<BtnMusic>();
		Control<UIButton>( "BtnRestoreTransactions" ).AddComponent<BtnRestoreTransactions>();
		GameObject messages = Control<UIButton>( "BtnMessages" );
		messages.AddComponent<ObjGUI>();
		messages.AddComponent<BtnMessages>().m_messageClosed = new Texture();

		// Level
		Tagged( "BlastController", "BlastController" ).AddComponent<BlastController>();
		// Three bricks at x = -1, 0 and 1, all tagged Brick; only the middle one is red, and only
		// the third has a child that can explode.
		Brick( "Brick1", -1f );
		Brick( "Brick2", 0f ).m_blastObjType = BLAST_OBJECT_TYPE.BRICK_RED;
		Child( Brick( "Brick3", 1f ).gameObject, "Brick3Explode" ).AddComponent<ObjExplode>();

		ObjBounce bounce = Child( new GameObject( "BouncerRoot" ), "Bouncer" ).AddComponent<ObjBounce>();
		// The script sits on a child object and is handed the root above it as m_rootObj.
		bounce.m_rootObj = bounce.transform.parent.gameObject;
		bounce.m_killOnHit = true;

		ObjBreak objBreak = Child( new GameObject( "BreakableRoot" ), "Breakable" ).AddComponent<ObjBreak>();
		objBreak.m_rootObj = objBreak.transform.parent.gameObject;
		objBreak.m_killOnHit = true;
		objBreak.m_pfxOnHit = Prefab( "BreakEffect" );

		GameObject cloth = new GameObject( "Cloth" );
		cloth.AddComponent<Renderer>();
		ObjCloth objCloth = cloth.AddComponent<ObjCloth>();
		objCloth.m_clothMaterial = new Material { name = "Cloth" };
		objCloth.m_clothMaterial.SetColor( "_Emission", new Color( 0, 0, 0, 1 ) );

		GameObject timed = new GameObject( "TimedObj" );
		timed.AddComponent<Renderer>();
		ObjBase objBase = timed.AddComponent<ObjBase>();
		objBase.m_killAfterXTimeActive = true;
		objBase.m_killAfterXTimeMax = 5f;

		GameObject player = Tagged( "Player", "Player" );
		player.AddComponent<Rigidbody>();
		// Starts 2 units above the row of bricks, which sit at y = 0.
		player.transform.position = new Vector3( 0, 2, 0 );

		Tagged( "Reset", "Reset" ).AddComponent<BoxCollider>();
	}

	////////////////////
	// Input
	////////////////////

	public static GameObject Find( string a_name )
	{
		// Returns null when no object in Engine.objects has that name, which includes every
		// prefab.
		return Engine.objects.Find( go => go.name == a_name );
	}

	/// <summary>
	/// A tap on the object's EZ GUI control, or a release that is not a tap
	/// </summary>
	public static void Tap( GameObject a_obj, bool a_isTap = true )
	{
		POINTER_INFO ptr = new POINTER_INFO();
		// A tap sends TAP, which a toggle button also uses to move to its next state; RELEASE_OFF
		// reaches the delegates without changing that state.
		ptr.evt = a_isTap ? POINTER_INFO.INPUT_EVENT.TAP : POINTER_INFO.INPUT_EVENT.RELEASE_OFF;
		ptr.isTap = a_isTap;
		a_obj.GetComponent<UIControlBase>().OnInput( ref ptr );
	}

	public static void Hit( GameObject a_obj, GameObject a_other )
	{
		// Program uses Player as the other object when none is named.
		a_obj.SendMessage( "OnCollisionEnter", new Collision( a_other ) );
	}

	////////////////////
	// Building
	////////////////////

	static GameObject Tagged( string a_name, string a_tag )
	{
		GameObject go = new GameObject( a_name );
		go.tag = a_tag;
		return go;
	}

	static GameObject Child( GameObject a_parent, string a_name )
	{
		GameObject go = new GameObject( a_name );
		go.transform.parent = a_parent.transform;
		return go;
	}

	// An asset: not part of the scene until instanced
	static GameObject Prefab( string a_name )
	{
		GameObject go = new GameObject( a_name );
		// Taken out of Engine.objects, so Find cannot reach it.
		Engine.objects.Remove( go );
		return go;
	}

	static GameObject Control<T>( string a_name ) where T : UIControlBase, new()
	{
		GameObject go = new GameObject( a_name );
		go.AddComponent<Renderer>().material = new Material();
		go.AddComponent<BoxCollider>();
		T control = go.AddComponent<T>();

		// A toggle cycles through its state names, modulo their count, after every enabled tap.
		// With these two names and m_state starting at 0, it reads Checked, then Unchecked after
		// one tap, then Checked again.
		if ( control is UIStateToggleBtn )
		{
			( control as UIStateToggleBtn ).m_stateNames = new string[] { "Checked", "Unchecked" };
		}

		return go;
	}

	static ObjBlast Brick( string a_name, float a_x )
	{
		GameObject go = Tagged( a_name, "Brick" );
		go.transform.position = new Vector3( a_x, 0, 0 );
		go.AddComponent<Renderer>().material = new Material { name = "Brick" };
		go.AddComponent<BoxCollider>();

		// Each brick gets its own distinct materials.
		ObjBlast blast = go.AddComponent<ObjBlast>();
		blast.m_materialNormalRes = new Material { name = "BrickNormalRes" };
		blast.m_materialFall = new Material { name = "BrickFallen" };
		blast.m_materialFallNormalRes = new Material { name = "BrickFallenNormalRes" };
		return blast;
	}
}

/*
 * Tests of the sound effect table and the level's objects: bricks, bouncer, breakable, cloth and a
 * timed object. Each test plays a new scene, starts an event with Hit, SendMessage or a direct
 * call, then checks sounds through Playing, removal through Find after a frame, and the materials.
 * The effects switch in ConstantObj decides whether any clip plays at all
 */
using UnityEngine;
using Xunit;

public class ObjectTests : GameTest
{
	[Fact]
	public void EachSoundEffectPlaysItsClipUnlessEffectsAreOff()
	{
		Play();
		// Column 0 completes a PlaySoundEffect message name and column 1 is the clip that message
		// must start, as read by Playing
		string[,] effects =
		{
			{ "Explode", "BB_Explode" }, { "Blocked", "BB_Blocked" }, { "Bounce", "BB_Bounce" },
			{ "Btn", "BB_UI_Btn" }, { "Unlock", "BB_Unlock" }, { "Star", "BB_Star" }, { "Swipe", "Swipe" },
			{ "Finish", "Finish" }, { "BananaPeel", "BananaPeel" }, { "Cannon", "Cannon" },
			{ "ElevatorReady", "ElevatorReady" }, { "Hammer", "Hammer" }, { "Pop", "Pop" }
		};
		GameObject constant = GameScene.Find( "ConstantObj" );
		// The named lookup for this clip does not return the first entry of m_sfxObjs
		Assert.NotSame( Constant.m_sfxObjs[0], Constant.GetSoundEffect( "BB_Projectile_Hit_Blocks_1" ) );

		// With effects off, neither the direct call nor any of the messages starts a clip; the
		// same calls are then repeated with effects on
		Constant.SetEffectsEnabled( false );
		Constant.PlaySoundEffect( "BB_Projectile_Hit_Blocks_1" );
		Assert.False( Playing( "BB_Projectile_Hit_Blocks_1" ) );

		for ( int i = 0; i < effects.GetLength( 0 ); i++ )
		{
			// SendMessage calls the method of that name on the ConstantObj object, so each row
			// checks one handler
			constant.SendMessage( "PlaySoundEffect" + effects[i, 0] );
			Assert.False( Playing( effects[i, 1] ), effects[i, 1] );
		}

		Constant.SetEffectsEnabled( true );
		Constant.PlaySoundEffect( "BB_Projectile_Hit_Blocks_1" );
		Assert.True( Playing( "BB_Projectile_Hit_Blocks_1" ) );

		for ( int i = 0; i < effects.GetLength( 0 ); i++ )
		{
			constant.SendMessage( "PlaySoundEffect" + effects[i, 0] );
			Assert.True( Playing( effects[i, 1] ), effects[i, 1] );
		}

		// Only the range 0.7 to 1.4 is checked, so any pitch inside it passes
		Assert.InRange( Constant.GetSoundEffect( "BB_UI_Btn" ).audio.pitch, 0.7f, 1.4f );
	}

	[Fact]
	public void BricksSoundExplodeFallAndClearTheLevel()
	{
		Play();

		// A brick hitting a brick plays either block clip; the Player's hit sound waits for it
		bool one = false;
		bool two = false;

		// Both clips are stopped before each hit so every try is seen on its own; over 40 tries
		// each clip must play at least once
		for ( int i = 0; i < 40; i++ )
		{
			Constant.GetSoundEffect( "BB_Block_Hit_Block_1" ).audio.Stop();
			Constant.GetSoundEffect( "BB_Block_Hit_Block_2" ).audio.Stop();
			Hit( "Brick1", "Brick2" );
			one |= Playing( "BB_Block_Hit_Block_1" );
			two |= Playing( "BB_Block_Hit_Block_2" );
		}

		Assert.True( one && two );
		Hit( "Brick1" );
		Assert.False( Playing( "BB_Blocked" ) );

		// A red brick always sounds blocked
		Hit( "Brick2" );
		Assert.True( Playing( "BB_Blocked" ) );

		// One frame after the hit the explosion object is already gone and the explode clip is
		// playing
		Hit( "Brick3" );
		Frames( 1 );
		Assert.Null( GameScene.Find( "Brick3Explode" ) );
		Assert.True( Playing( "BB_Explode" ) );

		ObjBlast brick = Get<ObjBlast>( "Brick1" );
		// Falling plays the sand clip and swaps the brick to its fallen material
		brick.HasFallen();
		Assert.True( Playing( "BB_Block_Hit_Sand" ) );
		Assert.Equal( "BrickFallen", brick.renderer.material.name );
		Get<ObjBlast>( "Brick2" ).HasFallen();
		// Two of the three bricks down is not enough: no finish clip and level 2 stays locked
		Assert.False( Playing( "Finish" ) );
		Assert.False( Levels.IsLevelUnlocked( 2 ) );

		// The last brick clears the level
		for ( int i = 0; i < 8; i++ )
		{
			// Eight replay taps in one scene set the stuck flag, so the check after the last brick
			// shows that clearing the level resets it
			Constant.IncReplyBtnHits( "menu" );
		}

		Get<ObjBlast>( "Brick3" ).HasFallen();
		Assert.True( Playing( "Finish" ) );
		Assert.False( Constant.IsPlayerStuck() );
		Assert.True( Levels.IsLevelUnlocked( 2 ) );
	}

	[Fact]
	public void LowGraphicsBricksUseNormalResMaterialsAndResetRemovesThem()
	{
		// Set before Play so the scene starts with low graphics and the bricks pick the NormalRes
		// materials
		PlayerPrefs.SetInt( "GraphicsHigh", 0 );
		Play();
		ObjBlast brick = Get<ObjBlast>( "Brick1" );
		Assert.Equal( "BrickNormalRes", brick.renderer.material.name );
		brick.HasFallen();
		Assert.Equal( "BrickFallenNormalRes", brick.renderer.material.name );

		// Entering the Reset trigger removes the brick one frame later
		brick.gameObject.SendMessage( "OnTriggerEnter", Get<Collider>( "Reset" ) );
		Frames( 1 );
		Assert.Null( GameScene.Find( "Brick1" ) );
	}

	[Fact]
	public void BouncerPushesThePlayerAwayAndGoes()
	{
		Play();
		Hit( "Bouncer" );
		Assert.True( Playing( "BB_Bounce" ) );
		// The upward velocity is checked to 3 decimal places
		Assert.Equal( 100f, Get<Rigidbody>( "Player" ).velocity.y, 3 );
		Frames( 1 );
		Assert.Null( GameScene.Find( "BouncerRoot" ) );
	}

	[Fact]
	public void BreakableBreaksAfterAMoment()
	{
		Play();
		Hit( "Breakable" );
		Assert.True( Playing( "BB_Blocked" ) );
		Frames( 1 );
		// The breakable lasts one frame after the hit and is gone after the second, leaving a
		// cloned break effect and the explode clip
		Assert.NotNull( GameScene.Find( "BreakableRoot" ) );
		Frames( 1 );
		Assert.Null( GameScene.Find( "BreakableRoot" ) );
		Assert.NotNull( GameScene.Find( "BreakEffect(Clone)" ) );
		Assert.True( Playing( "BB_Explode" ) );
	}

	[Fact]
	public void ClothGetsItsOwnMaterialWithARandomEmission()
	{
		Play();
		ObjCloth cloth = Get<ObjCloth>( "Cloth" );
		Material material = cloth.renderer.material;
		// The renderer holds a material of its own, so the emission set on it leaves the shared
		// m_clothMaterial at a red of 0
		Assert.NotSame( cloth.m_clothMaterial, material );
		Color emission = material.GetColor( "_Emission" );
		// Each channel is at most 1, so the sum lies up to 3; above 0.0001 means the colour is not
		// black
		Assert.InRange( emission.r + emission.g + emission.b, 0.0001f, 3f );
		Assert.Equal( 1f, emission.a );
		Assert.Equal( 0f, cloth.m_clothMaterial.GetColor( "_Emission" ).r );
	}

	[Fact]
	public void TimedObjectGoesAfterItsTimeAndHides()
	{
		Play();
		ObjBase timed = Get<ObjBase>( "TimedObj" );
		timed.SetVisible( false );
		Assert.False( timed.renderer.enabled );
		timed.SetVisible( true );
		Assert.True( timed.renderer.enabled );

		// The object is still there after 140 frames and gone by 155
		Frames( 140 );
		Assert.NotNull( GameScene.Find( "TimedObj" ) );
		Frames( 15 );
		Assert.Null( GameScene.Find( "TimedObj" ) );
	}
}

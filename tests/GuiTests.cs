/*
 * Tests of GUI behaviour on a new scene built from the GameTest base. Each test starts the scene,
 * runs frames, taps or calls helpers directly, then checks renderer, collider, control state and
 * notification text. Timing checks count frames instead of seconds, so the frame counts bracket
 * each display time
 */
using UnityEngine;
using Xunit;

public class GuiTests : GameTest
{
	[Fact]
	public void MessagesButtonSetsItsLookThenRemovesItself()
	{
		// Start without a frame, so the button can be read before its first frame removes it; Play
		// would run that frame and Find would already return null
		GameScene.Start();
		BtnMessages messages = Get<BtnMessages>( "BtnMessages" );
		// The material is kept before the frame so the texture set during that frame can still be
		// checked after the object is gone
		Material look = messages.GetComponent<Renderer>().material;
		Frames( 1 );
		Assert.Null( GameScene.Find( "BtnMessages" ) );
		Assert.Same( messages.m_messageClosed, look.GetTexture( "_MainTex" ) );

		// A changed message count makes the next scene's button pulse
		Constant.SetHasAppoxeeNumberChanged( "true" );
		// With true the level loads in one frame, without the Loading scene, so the next frame
		// reaches the menu before its button has run its own first frame
		Constant.LoadLevel( "menu", true );
		Frames( 1 );
		ObjGUI pulse = Get<ObjGUI>( "BtnMessages" );
		// The pulse flags are read on this frame, and the button is gone after it, as on the first
		// scene
		Frames( 1 );
		Assert.True( pulse.m_loopPunchForever );
		Assert.True( pulse.m_punchScaleLoopOnStart );
		Assert.Null( GameScene.Find( "BtnMessages" ) );
	}

	[Fact]
	public void NotificationShowsTextForItsTimeThenHides()
	{
		Play();
		NotificationObj notification = Get<NotificationObj>( "NotificationObj" );
		Renderer text = Get<Renderer>( "NotificationText" );
		Assert.False( text.enabled );

		notification.SetText( "Hello" );
		// A 1 second display is still shown after 25 frames and hidden by 35
		notification.Display( true, 1f );
		Assert.True( text.enabled );
		Assert.Equal( "Hello", Notice );
		Frames( 25 );
		Assert.True( text.enabled );
		Frames( 10 );
		Assert.False( text.enabled );

		// DontOverrideText keeps the text and the time until it hides
		notification.SetText( "Kept" );
		notification.Display( true, 1f );
		// Called after Display, so the later SetText and the 0.1 second Display are both ignored:
		// the text stays and it still shows after 10 frames
		notification.DontOverrideText();
		notification.SetText( "Other" );
		notification.Display( true, 0.1f );
		Assert.Equal( "Kept", Notice );
		Frames( 10 );
		Assert.True( text.enabled );
		Frames( 25 );
		Assert.False( text.enabled );
		// Once the notification has hidden, the lock is gone and SetText changes the text again
		notification.SetText( "Other" );
		Assert.Equal( "Other", Notice );
	}

	[Fact]
	public void EnableGUISwitchesAnObjectAndItsChildren()
	{
		Play();
		GameObject panel = new GameObject( "Panel" );
		panel.AddComponent<Renderer>();
		BoxCollider collider = panel.AddComponent<BoxCollider>();
		UIButton button = panel.AddComponent<UIButton>();
		GameObject effects = GameScene.Find( "BtnEffects" );
		effects.transform.parent = panel.transform;

		// Switching off reaches the renderer, collider and both enabled flags of the UIButton, and
		// also the child moved under the panel, whose renderer and toggle control go off too
		EZGUIHelpFuncs.EnableGUI( panel, false );
		Assert.False( panel.renderer.enabled );
		Assert.False( collider.enabled );
		Assert.False( button.controlIsEnabled );
		Assert.False( button.enabled );
		Assert.False( effects.renderer.enabled );
		Assert.False( effects.GetComponent<UIStateToggleBtn>().controlIsEnabled );

		// A switched off control takes no taps
		Tap( "BtnEffects" );
		// Effects are still on, so the tap on the disabled toggle did nothing
		Assert.True( Constant.GetEffectsEnabled() );

		// Without rendering, only the top object keeps its look
		EZGUIHelpFuncs.EnableGUI( panel, true, false );
		Assert.False( panel.renderer.enabled );
		Assert.False( button.enabled );
		// The control flag, the collider and the child's renderer come back even though the
		// panel's renderer and the button component stay off
		Assert.True( button.controlIsEnabled );
		Assert.True( collider.enabled );
		Assert.True( effects.renderer.enabled );

		// Empty and null are rejected but a single space passes, so whitespace counts as input
		Assert.False( EZGUIHelpFuncs.IsTextInputValid( "" ) );
		Assert.False( EZGUIHelpFuncs.IsTextInputValid( null ) );
		Assert.True( EZGUIHelpFuncs.IsTextInputValid( " " ) );
	}
}

// Small working replacement for the EZ GUI controls that the scripts use: input delegates,
// the enabled flag, the state toggle and the text sprite. Written from the scripts' calls.
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		NO_CHANGE,
		PRESS,
		RELEASE,
		TAP,
		RELEASE_OFF
	}

	public INPUT_EVENT evt;
	public bool isTap;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public class UIControlBase : MonoBehaviour
{
	public bool controlIsEnabled = true;
	EZInputDelegate m_inputDelegate;

	public void AddInputDelegate(EZInputDelegate a_delegate)
	{
		m_inputDelegate += a_delegate;
	}

	/// <summary>
	/// The host's input entry: a disabled control takes no input
	/// </summary>
	public virtual void OnInput(ref POINTER_INFO a_ptr)
	{
		if(controlIsEnabled && m_inputDelegate != null)
			m_inputDelegate(ref a_ptr);
	}
}

public class UIButton : UIControlBase
{
}

public class UIRadioBtn : UIControlBase
{
}

public class UITextField : UIControlBase
{
}

public class UIScrollList : UIControlBase
{
}

public class UIStateToggleBtn : UIControlBase
{
	// Set as a scene sets them
	public string[] m_stateNames = new string[0];
	int m_state;

	public string StateName { get { return m_stateNames[m_state]; } }

	public void SetToggleState(string a_stateName)
	{
		m_state = System.Array.IndexOf(m_stateNames, a_stateName);
	}

	// The delegates see the state before a tap moves it on
	public override void OnInput(ref POINTER_INFO a_ptr)
	{
		base.OnInput(ref a_ptr);

		if(controlIsEnabled && a_ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
			m_state = (m_state + 1) % m_stateNames.Length;
	}
}

public class SpriteText : MonoBehaviour
{
	public string Text = "";
}

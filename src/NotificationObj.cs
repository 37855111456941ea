/*
 * Shows a timed message. SetText fills the label, Display shows or hides the GUI and restarts the
 * timer, and Update hides it once the timer passes m_displayTimerMax. DontOverrideText freezes
 * both the text and the duration until an automatic hide clears it.
 */
using UnityEngine;

public class NotificationObj : MonoBehaviour
{

	public GameObject m_text;
	public GameObject m_background;

	bool m_show = false;

	Color m_color = new Color(0, 0, 0, 0.85f);
	public float m_fadeSpeed = 1f;

	public float m_displayTimerMax = 10f;
	float m_displayTimer = 0f;

	bool m_dontOverrideText = false;
	// Use this for initialization
	void Start()
	{
		Display( false, 5f );
	}

	public void DontOverrideText()
	{
		m_dontOverrideText = true;
	}

	public void SetText( string a_text )
	{
		if ( m_text && !m_dontOverrideText )
		{
			m_text.GetComponent<SpriteText>().Text = a_text;
		}
	}

	// Display the notification
	public void Display( bool a_value, float a_maxTimer = 5f )
	{
		
		m_show = a_value;

		if ( !m_dontOverrideText ) 
		{
			m_displayTimerMax = a_maxTimer;
		}

		EZGUIHelpFuncs.EnableGUI( gameObject, a_value, true);

		m_displayTimer = 0f;
	}

	// Update is called once per frame
	void Update()
	{
		if ( m_show )
		{
			m_displayTimer += Time.deltaTime;

			// reset display timer
			if ( m_displayTimer > m_displayTimerMax )
			{
				Display( false, 5f );

				// The lock is cleared only here, so a Display(false) call from elsewhere leaves it
				// set.
				m_dontOverrideText = false;
			}
		}
	}
}

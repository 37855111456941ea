/*
 * Sets renderer visibility from m_isVisible on Awake and through SetVisible. When
 * m_killAfterXTimeActive is set, it destroys the object once it has been alive longer than
 * m_killAfterXTimeMax seconds.
 */
using UnityEngine;

public class ObjBase : MonoBehaviour
{
	public bool m_killAfterXTimeActive = false;
	public float m_killAfterXTimeMax = 0f;
	private float m_killAfterXTimer = 0f;

	public bool m_isVisible = true;

	void Awake()
	{
		if ( renderer )
		{
			renderer.enabled = m_isVisible;
		}
	}

	void Update()
	{
		if ( m_killAfterXTimeActive )
		{
			m_killAfterXTimer += Time.deltaTime;
			
			if ( m_killAfterXTimer > m_killAfterXTimeMax )
			{
				Destroy( gameObject );
			}
		}
	}

	public void SetVisible(bool a_value)
	{
		m_isVisible = a_value;

		if ( renderer )
		{
			renderer.enabled = m_isVisible;
		}
	}
}

using UnityEngine;

/// <summary>
/// Punch-scale pulse of a GUI object, worked out in Update
/// </summary>
public class ObjGUI : MonoBehaviour
{
	////////////////////
	// Member Variables Start
	////////////////////

	public bool m_punchScaleLoopOnStart;
	public bool m_loopPunchForever;
	public Vector3 m_punchAmount = new Vector3( 0.2f, 0.2f, 0f );
	public float m_punchTime = 1f;

	private bool m_punching;
	private float m_punchTimer;
	private Vector3 m_startScale;

	////////////////////
	// Member Variables End
	////////////////////

	void Start()
	{
		m_startScale = transform.localScale;

		if ( m_punchScaleLoopOnStart )
		{
			m_punching = true;
		}
	}

	void Update()
	{
		if ( !m_punching )
		{
			return;
		}

		m_punchTimer += Time.deltaTime;

		// One punch is over
		if ( m_punchTimer >= m_punchTime )
		{
			m_punchTimer = 0f;

			if ( !m_loopPunchForever )
			{
				DisableiTween();
				return;
			}
		}

		// The scale swings out and settles back, less each swing
		float t = m_punchTimer / m_punchTime;
		float swing = (float)( System.Math.Sin( t * System.Math.PI * 4 ) * ( 1f - t ) );

		transform.localScale = m_startScale + m_punchAmount * swing;
	}

	/// <summary>
	/// Stops the pulse and puts the scale back
	/// </summary>
	public void DisableiTween()
	{
		if ( m_punching )
		{
			transform.localScale = m_startScale;
		}

		m_punching = false;
		m_punchTimer = 0f;
	}
}

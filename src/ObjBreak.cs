/*
 * Plays a blocked sound on a player collision. When m_killOnHit is set, it waits m_destroyTime
 * (0.05 s), then spawns the hit effect, plays an explosion sound and destroys m_rootObj.
 */
using UnityEngine;

public class ObjBreak : MonoBehaviour
{
	public GameObject m_rootObj;

	public bool m_killOnHit = false;
	bool m_hasBeenHit = false;

	bool m_kill = false;

	float m_destroyTimer = 0f;
	float m_destroyTime = 0.05f;

	public GameObject m_pfxOnHit;

	GameObject m_constantObj;

	void Awake()
	{
		m_constantObj = GameObject.FindWithTag( "ConstantObj" );
	}

	void Update()
	{

		if ( m_kill )
		{
			m_destroyTimer += Time.deltaTime;

			if ( m_destroyTimer > m_destroyTime )
			{
				// Without m_rootObj nothing happens here, not even the effect or the sound.
				if ( m_rootObj )
				{
					if ( m_pfxOnHit )
					{
						Instantiate( m_pfxOnHit, transform.position, m_pfxOnHit.transform.rotation );
					}

					if ( m_constantObj )
					{
						m_constantObj.GetComponent<ConstantObj>().PlaySoundEffectExplode();
					}

					Destroy( m_rootObj );
				}
			}
		}
	}

	void OnCollisionEnter( Collision a_obj )
	{
		if ( a_obj.gameObject.tag == "Player" )
		{
			// play sfx
			if ( m_constantObj )
			{
				m_constantObj.GetComponent<ConstantObj>().PlaySoundEffectBlocked();
			}

			if ( m_killOnHit )
			{
				m_kill = true;
			}

			m_hasBeenHit = true;
		}

	}
}

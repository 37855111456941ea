/*
 * Pushes a colliding player away from this object's centre with an impulse of m_bounceForce and
 * plays a bounce sound. With m_killOnHit set, any collision makes the next Update destroy
 * m_rootObj.
 */
using UnityEngine;

public class ObjBounce : MonoBehaviour
{

	public float m_bounceForce = 100f;

	public GameObject m_rootObj;

	public bool m_killOnHit = false;
	bool m_hasBeenHit = false;

	bool m_kill = false;

	GameObject m_constantObj;

	void Awake()
	{
		m_constantObj = GameObject.FindWithTag( "ConstantObj" );
	}
	
	void Update()
	{
		if ( m_kill )
		{
			if ( m_rootObj )
			{
				Destroy( m_rootObj );
			}
		}
	}

	void OnCollisionEnter( Collision a_obj )
	{
		if ( m_killOnHit )
		{
			m_kill = true;
		}

		if ( a_obj.gameObject.tag == "Player" )
		{
			if ( m_constantObj )
			{
				m_constantObj.GetComponent<ConstantObj>().PlaySoundEffectBounce();
			}

			Vector3 direction = ( a_obj.gameObject.transform.position - transform.position );

			// The direction is normalised first, so the push does not depend on distance.
			a_obj.gameObject.rigidbody.AddForce( direction.normalized * m_bounceForce, ForceMode.Impulse );
		}
		m_hasBeenHit = true;
	}
}

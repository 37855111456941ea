/*
 * Handles one blast piece. It uses the normal-resolution material when graphics are not set high
 * and registers with the BlastController. On the first HasFallen it releases itself, plays a
 * landing sound and swaps to a fallen material. Player and brick collisions play sounds, a player
 * hit calls Explode on a child ObjExplode when one exists, and a Reset trigger destroys the piece.
 */
using UnityEngine;

public class ObjBlast : MonoBehaviour
{

	public BLAST_OBJECT_TYPE m_blastObjType = BLAST_OBJECT_TYPE.BRICK;

	GameObject m_blastController;

	/// <summary>
	/// When false, the object is neither registered nor released, and HasFallen skips the landing
	/// sound.
	/// </summary>
	public bool m_register = true;

	bool m_hasFallen;

	public Material m_materialFall;
	public Material m_materialFallNormalRes;
	public Material m_materialNormalRes;

	GameObject m_constantObj;

	void Awake()
	{
		// Looked up in Awake so that Start can use it to read the graphics setting.
		m_constantObj = GameObject.FindWithTag( "ConstantObj" );

	}


	// Use this for initialization
	void Start()
	{
		m_blastController = GameObject.FindWithTag( "BlastController" );
	
		if ( m_constantObj && m_materialNormalRes && gameObject.renderer && !m_constantObj.GetComponent<ConstantObj>().GetGraphicsAreSetHigh() )
		{
			gameObject.renderer.material = m_materialNormalRes;
		}

		if ( m_blastController )
		{
			if ( m_register )
			{
				m_blastController.GetComponent<BlastController>().RegisterBlastObj(gameObject);
			}
		}
	}

	public void HasFallen()
	{
		// This guard makes the release, sound and material swap happen once, however often
		// HasFallen is called.
		if (m_hasFallen == false)
		{
			// Release the object to the list
			if ( m_blastController && m_register )
			{
				if ( m_constantObj )
				{
					m_constantObj.GetComponent<ConstantObj>().PlaySoundEffectBlockHitSand();
				}

				m_blastController.GetComponent<BlastController>().ReleaseBlastObj( gameObject );
			}


			// Change the material over 
			if ( m_blastObjType == BLAST_OBJECT_TYPE.BRICK )
			{
				// m_materialNormalRes gates this even on high settings, so an object without it
				// never switches to a fallen material.
				if ( m_constantObj && m_materialNormalRes && gameObject.renderer )
				{

					if ( !m_constantObj.GetComponent<ConstantObj>().GetGraphicsAreSetHigh() )
					{
						gameObject.renderer.material = m_materialFallNormalRes;
					}
					else
					{
						gameObject.renderer.material = m_materialFall;
					}
				}
			}

			m_hasFallen = true;
		}
	}

	void OnCollisionEnter(Collision a_obj)
	{
		// Play sound effect
		if (a_obj.gameObject.tag == "Player")
		{
			if ( m_blastObjType == BLAST_OBJECT_TYPE.BRICK_RED )
			{
				if ( m_constantObj )
				{
					m_constantObj.GetComponent<ConstantObj>().PlaySoundEffectBlocked();
				}
			}
			else
			{
				if ( m_constantObj )
				{
					m_constantObj.GetComponent<ConstantObj>().PlaySoundEffectProjectileHitBricks();
				}
			}

			// Check for wobble on collision
			if ( transform.GetChildCount() > 0 && transform.GetChild( 0 ).GetComponent<ObjExplode>() )
			{
				transform.GetChild( 0 ).GetComponent<ObjExplode>().Explode();
			}

		}

		if ( a_obj.gameObject.tag == "Brick" )
		{
			if ( m_constantObj )
			{
				m_constantObj.GetComponent<ConstantObj>().PlaySoundEffectBlockHitBlock();
			}
		}
	}

	void OnTriggerEnter(Collider a_obj)
	{
		if ( a_obj.gameObject.tag == "Star" )
		{

		}

		// reset
		if ( a_obj.gameObject.tag == "Reset" )
		{
			Kill();
		}
	}

	public void Kill()
	{
		Destroy( gameObject );
	}
}

using UnityEngine;

/// <summary>
/// A brick's child that explodes when the brick is hit by the Player
/// </summary>
public class ObjExplode : MonoBehaviour
{
	GameObject m_constantObj;

	void Awake()
	{
		m_constantObj = GameObject.FindWithTag( "ConstantObj" );
	}

	public void Explode()
	{
		if ( m_constantObj )
		{
			m_constantObj.GetComponent<ConstantObj>().PlaySoundEffectExplode();
		}

		Destroy( gameObject );
	}
}

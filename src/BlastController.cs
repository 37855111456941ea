using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the level's bricks. When the last registered brick has fallen, the level is cleared.
/// </summary>
public class BlastController : MonoBehaviour
{
	////////////////////
	// Member Variables Start
	////////////////////

	private List<GameObject> m_blastObjs = new List<GameObject>();
	private GameObject m_constantObj;
	private GameObject m_levelController;

	////////////////////
	// Member Variables End
	////////////////////

	void Awake()
	{
		m_constantObj = GameObject.FindWithTag( "ConstantObj" );
		m_levelController = GameObject.FindWithTag( "LevelController" );
	}

	public void RegisterBlastObj( GameObject a_obj )
	{
		m_blastObjs.Add( a_obj );
	}

	public void ReleaseBlastObj( GameObject a_obj )
	{
		// The last registered brick clears the level
		if ( m_blastObjs.Remove( a_obj ) && m_blastObjs.Count == 0 )
		{
			if ( m_constantObj )
			{
				m_constantObj.GetComponent<ConstantObj>().PlaySoundEffectFinish();
				m_constantObj.GetComponent<ConstantObj>().ResetIsPlayerStuck();
			}

			if ( m_levelController )
			{
				m_levelController.GetComponent<LevelController>().UnlockNextLevel();
			}
		}
	}
}

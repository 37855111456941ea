using UnityEngine;

/// <summary>
/// Unlocks the next level once unlock tokens have been bought
/// </summary>
public class UnlockLevelController : MonoBehaviour
{
	GameObject m_levelController;

	void Start()
	{
		m_levelController = GameObject.FindWithTag( "LevelController" );
	}

	public void Purchased()
	{
		if ( m_levelController )
		{
			m_levelController.GetComponent<LevelController>().UnlockNextLevel();
		}
	}
}

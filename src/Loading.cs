/*
 * Moves straight on to the scene ConstantObj names, and stays put when no ConstantObj exists.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

	GameObject m_constantObj;

	// Use this for initialization
	void Start()
	{
		m_constantObj = GameObject.FindWithTag("ConstantObj");

		if ( m_constantObj )
		{
			string sceneAfterLoading = m_constantObj.GetComponent<ConstantObj>().GetSceneAfterLoading();

			Application.LoadLevel( sceneAfterLoading );
		}
	}
}

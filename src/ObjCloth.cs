/*
 * Gives each instance its own copy of m_clothMaterial with a random emission colour, so cloth
 * objects that share the material still look different.
 */
using UnityEngine;

public class ObjCloth : MonoBehaviour {

	public Material m_clothMaterial;
	GameObject m_player;

	void Awake () 
	{
		m_player = GameObject.FindWithTag("Player");

		Color colorEmission = m_clothMaterial.GetColor("_Emission");
		
		colorEmission.r = Random.Range( 0.0f, 1.0f );
		colorEmission.g = Random.Range( 0.0f, 1.0f );
		colorEmission.b = Random.Range( 0.0f, 1.0f );
		
		// The emission is set on the copy, so the shared material asset is left unchanged.
		Material mat = Instantiate(m_clothMaterial) as Material;	
		
		mat.SetColor("_Emission", colorEmission);
		
		gameObject.renderer.material = mat;
	}
}

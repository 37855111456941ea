/*
 * Static helpers for EZGUI controls: one rejects null or empty text, and the other turns an
 * object's renderer, box collider and any of five EZGUI control types on or off, then repeats this
 * for each child down the hierarchy.
 */
using UnityEngine;

public class EZGUIHelpFuncs : MonoBehaviour
{
		/// <summary>
		/// Whitespace-only text passes, since only null and empty strings fail.
		/// </summary>
		public static bool IsTextInputValid(string a_str)
		{
				// Check textfield is empty
				if(string.IsNullOrEmpty(a_str))
				{
						return false;	
				}
				
				return true;							
		}
	
		/// <summary>
		/// Enables EZGUI object
		/// </summary>
		/// <param name='a_object'>
		/// A_object.
		/// </param>
		/// <param name='a_enable'>
		/// A_enable.
		/// </param>
		public static void EnableGUI(GameObject a_object, bool a_enable, bool a_renderOn = true)
		{
				if(!a_object)
					return;
			
				if(a_object.renderer && a_renderOn)
				{
					a_object.renderer.enabled = a_enable;
				}
			
				if(a_object.GetComponent<BoxCollider>())
				{
					a_object.GetComponent<BoxCollider>().enabled = a_enable;
				}
			
				if(a_object.GetComponent<UITextField>())
				{
					a_object.GetComponent<UITextField>().controlIsEnabled = a_enable;
					
						// With a_renderOn false, renderers and component enabled flags stay as
						// they are and only colliders and controlIsEnabled change, so the control
						// stays visible but stops taking input.
						if(a_renderOn)
							a_object.GetComponent<UITextField>().enabled = a_enable;
				}
			
				if(a_object.GetComponent<UIButton>())
				{
					a_object.GetComponent<UIButton>().controlIsEnabled = a_enable;
					
						if(a_renderOn)
							a_object.GetComponent<UIButton>().enabled = a_enable;
				}
				
				if(a_object.GetComponent<UIRadioBtn>())
				{
					a_object.GetComponent<UIRadioBtn>().controlIsEnabled = a_enable;
					
						if(a_renderOn)
							a_object.GetComponent<UIRadioBtn>().enabled = a_enable;
				}
			
				if(a_object.GetComponent<UIStateToggleBtn>())
				{
					a_object.GetComponent<UIStateToggleBtn>().controlIsEnabled = a_enable;
					
						if(a_renderOn)
							a_object.GetComponent<UIStateToggleBtn>().enabled = a_enable;
				}
			
				if(a_object.GetComponent<UIScrollList>())
				{
					a_object.GetComponent<UIScrollList>().controlIsEnabled = a_enable;
					
						if(a_renderOn)
								a_object.GetComponent<UIScrollList>().enabled = a_enable;
				}
				
				// Loop through child structure			
				bool loop = true;
				int i = 0;
				while(loop)
				{
						// Index i climbs from 0 and the walk stops once it reaches childCount,
						// visiting each direct child once.
						if(a_object.transform.childCount <= i)
						{
								break;
						}
						else
						{
								GameObject go = a_object.transform.GetChild(i).gameObject;
										
								if(!go)
								{
										loop = false;
								}						
								else
								{
										// Children get the default a_renderOn of true, so
										// EnableGUI(panel, false, false) still turns off the
										// renderers of panel's children.
										EnableGUI(go, a_enable);
								}					
						}
					
						i++;
				}										
		}
}

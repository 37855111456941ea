using UnityEngine;

/// <summary>
/// Settings toggle for sound effects. The saved value lives on the object tagged ConstantObj, and
/// this button only reads and writes it there.
/// </summary>
public class BtnEffects : MonoBehaviour
{
		private GameObject m_constantObj;
	
	////////////////////
	// MonoBehaviour API
	////////////////////
	
	private void Awake()
		{	
				// Set pointer to ConstantObj
		m_constantObj = GameObject.FindWithTag("ConstantObj");
		}
	
		private void Start()
		{
			// Add input delegate
				GetComponent<UIStateToggleBtn>().AddInputDelegate(ButtonToggleFunc);
				
				// Set correct button state based on sound effect enabled
				if(m_constantObj)
				{
						// The toggle starts out matching the stored setting, so the tap handler
						// can treat the current state as the value before the tap.
						if(m_constantObj.GetComponent<ConstantObj>().GetEffectsEnabled())
								GetComponent<UIStateToggleBtn>().SetToggleState("Checked");
						else
								GetComponent<UIStateToggleBtn>().SetToggleState("Unchecked");
				}
		}
	
	/// <summary>
	/// Implement btn logic to toggle sound effect
	/// </summary>
	/// <param name='ptr'>
	/// Ptr.
	/// </param>
		void ButtonToggleFunc(ref POINTER_INFO ptr)
		{
				if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE
				   || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
				{
						// A drag that ends off the button still raises RELEASE_OFF but is not a
						// tap, so it changes nothing.
						if(ptr.isTap)
						{
								if(m_constantObj)
								{
										// The state is read before the toggle flips, so "Checked"
										// means effects were on and are now being turned off.
										if(GetComponent<UIStateToggleBtn>().StateName == "Checked")
										{
												m_constantObj.GetComponent<ConstantObj>().SetEffectsEnabled(false);
										}
										else if(GetComponent<UIStateToggleBtn>().StateName == "Unchecked")
										{
												m_constantObj.GetComponent<ConstantObj>().SetEffectsEnabled(true);											
										}
								}		
							// Play Button sound
							if(m_constantObj)
								m_constantObj.GetComponent<ConstantObj>().PlaySoundEffectBtn();
						}	
				}
		}
}

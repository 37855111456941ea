using UnityEngine;

/// <summary>
/// Settings toggle for music, built like the effects toggle. Here the click sound plays before
/// music is switched.
/// </summary>
public class BtnMusic : MonoBehaviour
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
				
				// Set correct button state based on music enabled
				if(m_constantObj)
				{
						if(m_constantObj.GetComponent<ConstantObj>().GetMusicEnabled())
								GetComponent<UIStateToggleBtn>().SetToggleState("Checked");
						else
								GetComponent<UIStateToggleBtn>().SetToggleState("Unchecked");
				}
		}
	
	/// <summary>
	/// Implement btn logic to toggle music
	/// </summary>
	/// <param name='ptr'>
	/// Ptr.
	/// </param>
		void ButtonToggleFunc(ref POINTER_INFO ptr)
		{
				if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE
				   || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
				{
						// Only a real tap counts; a release after dragging off the button is
						// ignored.
						if(ptr.isTap)
						{
							// Play Button sound
							if(m_constantObj)
								m_constantObj.GetComponent<ConstantObj>().PlaySoundEffectBtn();
						
								if(m_constantObj)
								{
										// The state is read before the toggle flips, so "Checked"
										// means music was on and is now being turned off.
										if(GetComponent<UIStateToggleBtn>().StateName == "Checked")
										{
												m_constantObj.GetComponent<ConstantObj>().SetMusicEnabled(false);
										}
										else if(GetComponent<UIStateToggleBtn>().StateName == "Unchecked")
										{
												m_constantObj.GetComponent<ConstantObj>().SetMusicEnabled(true);											
										}
								}			
						}	
				}
		}
}

using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// Button that opens the inbox of the messaging service. It pulses while an unread change is
/// flagged on ConstantObj.
/// </summary>
public class BtnMessages : MonoBehaviour
{
		private GameObject m_constantObj;
		public Texture m_messageClosed;
		
	////////////////////
	// MonoBehaviour API
	////////////////////
	
	private void Awake()
	{
				// Destroy object forever for now
				Destroy(this.gameObject);
			
				// Set pointer to ConstantObj
				m_constantObj = GameObject.FindWithTag("ConstantObj");
				
				// Set correct closed button texture
				if(m_constantObj && m_messageClosed)
				{
						// A changed message count keeps the button pulsing until it is tapped.
						// With no change, the closed texture is shown.
						if(m_constantObj.GetComponent<ConstantObj>().HasAppoxeeNumberChanged())
						{
								GetComponent<ObjGUI>().m_loopPunchForever = true;
								GetComponent<ObjGUI>().m_punchScaleLoopOnStart = true;
						}
						else
						{
								renderer.material.SetTexture("_MainTex", m_messageClosed);
						}
				}
	}
	
	private void Start()
	{	
			// Add input delegate
			GetComponent<UIButton>().AddInputDelegate(BtnInput);
	}
	
	
	/// <summary>
	/// Implement btn logic
	/// </summary>
	/// <param name='ptr'>
	/// Ptr.
	/// </param>
		void BtnInput(ref POINTER_INFO ptr)
		{
				if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE
				   || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
				{			
						// Play Button sound
						if(m_constantObj)
						{
								m_constantObj.GetComponent<ConstantObj>().PlaySoundEffectBtn();
								// Clears the flag so the button will not pulse again on the next
								// Awake.
								m_constantObj.GetComponent<ConstantObj>().SetHasAppoxeeNumberChanged("false");
						}
						
						// Stop punch effect
						GetComponent<ObjGUI>().m_loopPunchForever = false;
						GetComponent<ObjGUI>().m_punchScaleLoopOnStart = false;
						// Both loop flags are cleared before the tween is disabled, so the pulse
						// does not restart.
						GetComponent<ObjGUI>().DisableiTween();
			
						// Set appoxee btn to closed so that msg does not show (by displaying inbuilt appoxee msg)
						renderer.material.SetTexture("_MainTex", m_messageClosed);
						
						// Native iOS function linked into the app binary, so it exists only in
						// device builds.
						showAppoxee();
				}	
		}
		
		
		/// <summary>
		/// Tell appoxee to show in-built message box
		/// </summary>
		[DllImport ("__Internal")]
		private static extern void showAppoxee();
}

using UnityEngine;

/// <summary>
/// Button that asks the object tagged InAppPurchases to restore earlier purchases.
/// </summary>
public class BtnRestoreTransactions : MonoBehaviour
{
		private GameObject m_constantObj; // Pointer to constant object
		private GameObject m_inAppPurchases;
		
	////////////////////
	// MonoBehaviour API
	////////////////////
	
	private void Awake()
	{
			m_constantObj = GameObject.FindWithTag("ConstantObj");
			m_inAppPurchases = GameObject.FindWithTag("InAppPurchases");
	}
		
	private void Start()
	{
			// Add input delegate
			GetComponent<UIButton>().AddInputDelegate(RestoreTransactions);
	}
		
	
	/// <summary>
	/// Restore previously purchased local notification
	/// </summary>
	void RestoreTransactions(ref POINTER_INFO ptr)
	{
			// Acts only on TAP, unlike the toggles, so one press sends only one restore request.
			if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
			{
					// Play Button sound
					if(m_constantObj)
						m_constantObj.GetComponent<ConstantObj>().PlaySoundEffectBtn();
				
					// Resotre In App Purchases
					if(m_inAppPurchases)
							m_inAppPurchases.GetComponent<InAppPurchases>().RestoreTransactions();
			}
	}
}

/*
 * Cycles interstitial ads as screens are presented while this object is active.
 */
using UnityEngine;

public class TitleScreen : MonoBehaviour
{
	private int m_presentCount = 0;
	[SerializeField]
	private int m_advertisingCount = 3;
	
	// Use this for initialization
	private void Start ()
	{
		Advertising.RequestInterstitial("YOUR_INTERSTITIAL_AD_UNIT_ID");
		EventManager.AddListener("Present Screen", HandleScreenPresented);
	}
	
	private void HandleScreenPresented()
	{
		if (gameObject.activeSelf)
		{
			// With a count of 3, presentations 0, 3, 6 show an ad, 1, 4, 7 request a new one and
			// the rest do nothing.
			int nCheck = m_presentCount % m_advertisingCount;

			if (nCheck == 0)
			{
				Advertising.ShowCurrentInterstitial();
			}
			else if ( nCheck == 1)
			{
				Advertising.RequestInterstitial("YOUR_INTERSTITIAL_AD_UNIT_ID");
			}

			++m_presentCount;
		}
	}
}

/*
 * Shows either the player's total coins or a brief signed change in coins, and refreshes whenever
 * the inventory is updated.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinText : MonoBehaviour 
{
	private Text m_text;
	private bool m_initComplete;
	
	[SerializeField]
	private bool m_isDeltaText;
	
	private void Awake()
	{		
		m_text = GetComponent<Text>();
		
		EventManager.AddListener("Inventory Updated", HandleInventoryUpdated);
		
		m_initComplete = true;
	}
	
	private void OnEnable()
	{
		// Refreshing on enable shows the current total when the label reappears. In delta mode the
		// message "0" blanks it.
		if(m_initComplete)
			HandleInventoryUpdated(new GameEventInfo("0"));
	}
	
	private void HandleInventoryUpdated(GameEventInfo a_eventInfo)
	{
		if(m_isDeltaText && a_eventInfo != null)
		{
			int delta;
			if(int.TryParse(a_eventInfo.message, out delta))
			{
				// "25" shows "+25" and "-10" shows "-10". Zero shows nothing. The text clears 3
				// seconds later.
				m_text.text = (delta > 0 ? "+" : string.Empty) + 
					((delta != 0) ? delta.ToString() : string.Empty);
				
				Invoke("ClearDeltaText", 3f);
			}
		}
		else
			m_text.text = (Inventory.Coins.HasValue) ? Inventory.Coins.Value.ToString("#,0") : "0";
	}
	
	private void ClearDeltaText()
	{
		m_text.text = string.Empty;
	}
}

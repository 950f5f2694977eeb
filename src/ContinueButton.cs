/*
 * Counts down the continue offer after a death. When clicked, it either spends coins to resume the
 * game or opens the coins dialog. The countdown runs only while m_waiting is true. At zero it ends
 * the game and shows the reward screen. A click pauses the countdown, and dismissing the coins
 * dialog restarts it from the full wait time.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueButton : MonoBehaviour
{
	[SerializeField]
	private Text m_buttonText;
	
	private float m_currentWaitTime;
	
	[SerializeField]
	private float m_waitTime = 10f;
	
	[SerializeField]
	private int m_continuePrice = 10;
	
	private bool m_waiting = true;
	
	private void OnEnable()
	{
		m_currentWaitTime = m_waitTime;
		m_waiting = true;
		
		// Added on every enable and removed on every disable, so a re-enabled button holds one
		// click handler.
		GetComponent<Button>().onClick.AddListener(OnClick);
	}
	
	private void OnDisable()
	{
		GetComponent<Button>().onClick.RemoveListener(OnClick);
	}
	
	
	private void Update()
	{
		if(m_waiting)
		{
			// The cast truncates, so 9.7 seconds left shows as 9.
			m_buttonText.text = string.Format("Continue for   <color=black>10</color>\n{0}", (int)m_currentWaitTime);
			
			m_currentWaitTime -= Time.deltaTime;
			
			if(m_currentWaitTime <= 0f)
			{
				EventManager.DispatchEvent("Game Ended");
				ScreenManager.SetScreen("Reward Screen");
			}
		}
	}
	
	private void OnClick()
	{
		m_waiting = false;
		
		int? coins = Inventory.Coins;
		if(coins.HasValue &&
			coins.Value >= m_continuePrice)
		{
			Inventory.UpdateCoins(-m_continuePrice);
			EventManager.DispatchEvent("Game Continued");
			ScreenManager.SetScreen("Game Screen");
			Analytics.LogEvent("Game", "Continued", ScoreManager.Instance.CurrentScore); 
		}
		else
		{
			//Listen for dialog dismissed and change states
			EventManager.AddListener("Modal Dismissed", HandleModalDismissed);
			
			//Show coins dialog
			ScreenManager.SetModal("Coins Dialog");
		}
	}
	
	private void HandleModalDismissed()
	{
		m_waiting = true;
		m_currentWaitTime = m_waitTime;
		
		//Stop listening for modal dismissals
		EventManager.RemoveListener("Modal Dismissed", HandleModalDismissed);
	}
	
	public void Wait(bool a_value)
	{
		m_waiting = a_value;
	}
}

/*
 * Shows the current score on the continue panel and turns the end-game button into a GAME_ENDED
 * event and the reward screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinuePanel : MonoBehaviour
{
	public class EVENT
	{
		public const string GAME_ENDED = "Game Ended";
		public const string GAME_CONTINUED = "Game Continued";
	}
	
	[SerializeField]
	private Text m_currentScoreText;
	
	[SerializeField]
	private Button m_endGameButton;
	
	private void Awake()
	{
		m_endGameButton.onClick.AddListener(HandleEndGame);
		
		EventManager.AddListener("Modal Dismissed", HandleModalDismissed);
		EventManager.AddListener("Present Screen", HandleScreenPresented);
	}
	
	private void OnDestroy()
	{
		EventManager.RemoveListener("Modal Dismissed", HandleModalDismissed);
		EventManager.RemoveListener("Present Screen", HandleScreenPresented);
	}
	
	private void HandleEndGame()
	{
		EventManager.DispatchEvent(EVENT.GAME_ENDED);
		ScreenManager.SetScreen("Reward Screen");
	}
	
	private void HandleScreenPresented()
	{
		UpdateInfo();
	}
	
	private void HandleModalDismissed()
	{
		UpdateInfo();
	}
	
	private void UpdateInfo()
	{
		// The score is refreshed whenever any screen is presented or a modal is dismissed, and is
		// skipped when no ScoreManager instance exists.
		if(ScoreManager.Instance != null)
		{
			m_currentScoreText.text = string.Format("Your score is {0}", ScoreManager.Instance.CurrentScore);
		}
	}
}

/*
 * Shows the score, counting up toward the latest value instead of jumping to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScore : MonoBehaviour
{
	private Text m_scoreText;
	
	private int m_currentScore;
	private int m_targetScore;
	
	private void Awake() 
	{
	    m_scoreText = GetComponent<Text>();
		
		EventManager.AddListener("Score Changed", HandleScoreChanged);
		EventManager.AddListener("Game Started", HandleGameStarted);
		EventManager.AddListener("Game Continued", HandleGameContinued);
	}
	
	private void HandleGameStarted()
	{
		m_currentScore = 0;
		m_targetScore = 0;
	}
	
	private void HandleGameContinued()
	{		
		// Continuing snaps both values to the kept score, so the display doesn't count up again
		// from zero.
		m_currentScore = ScoreManager.Instance.CurrentScore;
		m_targetScore = m_currentScore;
	}
	
	void Update()
	{	
		// Rises by one per frame, so a jump from 0 to 50 takes 50 frames. A lower target is shown
		// without counting down.
		if(m_currentScore < m_targetScore)
			m_currentScore++;
		
		// A score of 0 shows as an empty label. 1234 shows with a group separator.
		m_scoreText.text = (m_currentScore != 0) ? m_currentScore.ToString("#,0") : string.Empty;
	}

	
	private void HandleScoreChanged(GameEventInfo a_info)
	{
		m_targetScore = int.Parse(a_info.message);
	}
}

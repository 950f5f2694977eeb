/*
 * Freezes game time and opens the "Pause Dialog" modal when its button is clicked.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour 
{	
	public	class EVENT{
        public const string GAME_PAUSED = "Game Paused";
	}
	
	[SerializeField] private UnityEngine.UI.Button m_button = null;
	
	private void Start(){
		m_button = this.GetComponent<UnityEngine.UI.Button>();
		m_button.onClick.AddListener(HandleOnClick);
	}
	
	private void HandleOnClick(){
        // A time scale of 0 halts scaled-time waits until PauseDialog or PauseQuitButton sets it
        // back to 1.
        Time.timeScale = 0;
        ScreenManager.SetModal("Pause Dialog");
	}
}

/*
 * Ends a paused game by restoring game time, dispatching "Game Aborted", switching to the title
 * screen and closing the pause modal.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseQuitButton : MonoBehaviour 
{	
	public	class EVENT{
		public const string GAME_ABORTED = "Game Aborted";
	}

	private	UnityEngine.UI.Button m_button = null;
	
	private void Start(){
		m_button = this.GetComponent<UnityEngine.UI.Button>();
		m_button.onClick.AddListener(HandleButtonClick);
	}
	
    private void HandleButtonClick()
    {
        // Restored first, since PauseButton left it at 0.
        Time.timeScale = 1;
        EventManager.DispatchEvent(EVENT.GAME_ABORTED);
        ScreenManager.SetScreen( "Title Screen");
        ScreenManager.DismissCurrentModal();
	}

}

/*
 * Wires the pause dialog's resume and quit buttons; resume sets the time scale back to 1, and the
 * quit handler has an empty body.
 */
using UnityEngine;

public class PauseDialog : MonoBehaviour 
{
	[SerializeField] private	UnityEngine.UI.Button m_resumeButton = null;
	[SerializeField] private	UnityEngine.UI.Button m_quitButton = null;
	
	private void Start(){
		m_resumeButton.onClick.AddListener(HandleResume);
		m_quitButton.onClick.AddListener(HandleQuit);
	}
	
	private void HandleResume(){
        Time.timeScale = 1;
	}
	
	private void HandleQuit(){
	}
}

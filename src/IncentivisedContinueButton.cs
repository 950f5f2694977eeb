/*
 * Lets the player continue by watching a rewarded ad. A blocker modal and a paused continue button
 * cover the wait, and only a completed ad resumes the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class IncentivisedContinueButton : MonoBehaviour {

	[SerializeField] private ContinueButton m_continueButton;

	private Button m_videoContinueButton;

	// Use this for initialization
	void Start () {
		m_videoContinueButton = GetComponent<Button> ();
		m_videoContinueButton.onClick.AddListener (OnClick);

		EventManager.AddListener("Present Screen", HandlePresentScreen);
	}





	private void OnClick(){

		ScreenManager.SetModal ("Blocker Dialog");
		m_continueButton.Wait (false);
		Advertising.ShowIncentivisedAd (HandleAdComplete);
	}

	private void HandleAdComplete(bool a_didComplete){

		ScreenManager.DismissCurrentModal ();
		if (a_didComplete) {
			EventManager.DispatchEvent("Game Continued");
			ScreenManager.SetScreen ("Game Screen");

		}
		// This runs whether or not the ad finished, so the continue button is released either way.
		m_continueButton.Wait (true);
	}

	private void HandlePresentScreen(){
		gameObject.SetActive (true);
	}


}

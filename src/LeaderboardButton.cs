/*
 * Shows the leaderboard button only while signed in to Play Game Services: it is hidden at start
 * if not signed in and shown again when sign-in succeeds. A click opens the leaderboard.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardButton : MonoBehaviour {

	private Button m_button;

	// Use this for initialization
	void Start () {

		m_button = GetComponent<Button> ();

		m_button.onClick.AddListener (HandleButtonClick);

		Prime31.GPGManager.authenticationSucceededEvent += delegate(string id){
			gameObject.SetActive(true);
		};
		if (!Prime31.PlayGameServices.isSignedIn () ) {
			gameObject.SetActive(false);
		}
	}

	private void HandleButtonClick(){
		Debug.Log ("Getting Leaderboards...");

		Prime31.PlayGameServices.showLeaderboard("LEADERBOARD_ID_PLACEHOLDER");
	}
}

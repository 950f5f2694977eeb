using UnityEngine;
using UnityEngine.UI;

public class LastScoreLabel : MonoBehaviour {

	private Text scoreText;

	// Use this for initialization
	void Awake () {
		scoreText = GetComponent<Text>();
	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
		// The "#,0" format groups the thousands, so 1234 reads "1,234" and 0 reads "0".
		scoreText.text = ScoreManager.Instance.LastScore.ToString("#,0");

	}
}

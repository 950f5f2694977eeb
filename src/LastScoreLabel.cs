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
	
		// The "0,0" format shows at least two digits, so a score of 0 reads "00".
		scoreText.text = ScoreManager.Instance.LastScore.ToString("0,0");

	}
}

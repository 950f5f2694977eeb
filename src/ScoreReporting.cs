/*
 * Holds a score-reporting singleton and its event names. Start stores this instance as the shared
 * one and keeps its object across scene loads. Instance stays null until some ScoreReporting has
 * run Start.
 */
using UnityEngine;

public class ScoreReporting : MonoBehaviour {

	public class EVENT
	{
		public const string FACEBOOK_POSTS_REJECTED = "Facebook Posts Rejected";
		public const string FACEBOOK_POST_COMPLETE = "Facebook Post Complete";
		public const string GAMECENTER_SCORE_BEATEN = "Gamecenter Score Beaten";
	}

	private string userId;
	private int currentScore;
	private string accessToken;
	public bool rejectedFacebookUpdates = false;
	public bool acceptedFacebookUpdates = false;

	private static ScoreReporting _instance;
	public static ScoreReporting Instance
	{
		get
		{
			return _instance;
		}
	}

	// Use this for initialization
	void Start () {
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}
}

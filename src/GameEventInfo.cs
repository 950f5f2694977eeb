using UnityEngine;

/// <summary>
/// What an event carries: a message, or the GameObject it concerns.
/// </summary>
public class GameEventInfo
{
	public string message;
	public GameObject gameObject;

	public GameEventInfo(string a_message)
	{
		message = a_message;
	}

	public GameEventInfo(GameObject a_gameObject)
	{
		gameObject = a_gameObject;
	}
}

using UnityEngine;

/// <summary>
/// Turns off its own updates once the player passes x = 40, the end of the first room.
/// </summary>
public class TutorialText : MonoBehaviour {

	private Transform player;

	// Use this for initialization
	void Start () {
	
	}

	void Awake () {	
		// Needs an object tagged "Player" in the scene when this wakes.
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(player.transform.position.x > 40)
		{
			enabled = false;
		}
	}
}

/*
 * A room segment that shows either its ladder or its plain variant. Start finds both children by
 * name, listens for the game ending and, for non-initial rooms, picks the variant at random.
 * Entering its trigger as the player asks for the next room once, and the trigger is re-armed when
 * the game ends or is aborted.
 */
using UnityEngine;
using System.Collections;

public class Room : MonoBehaviour {

	public bool initalRoom;
	private GameObject ladder;
	private GameObject regular;

	private bool showLadder;
	/// <summary>
	/// A ladder set here is kept over the random pick; the change waits until the end of the frame.
	/// </summary>
	public bool ShowLadder {set
		{
			showLadder = value;
			StartCoroutine("Assemble");
		}
	}
	
	// Use this for initialization
	void Start () {
		EventManager.AddListener("Game Aborted",HandleGameEnded);
		EventManager.AddListener("Game Ended",HandleGameEnded);

		// If several children match a name, the last one found is used.
		for(int i = 0; i < transform.childCount; i++)
		{
			if(transform.GetChild(i).name.Contains("LADDER"))
			{
				ladder = transform.GetChild(i).gameObject;
			}
			if(transform.GetChild(i).name.Contains("NORMAL"))
			{
				regular = transform.GetChild(i).gameObject;
			}
		}

		if(!initalRoom)
		{
			// Random.Range(0, 100) gives 0 to 99, so 76 to 99 shows a ladder, a 24% chance.
			showLadder = showLadder || UnityEngine.Random.Range(0, 100) > 75;
			SetLadder();
		}
	}

	void OnDestroy()
	{
		EventManager.RemoveListener("Game Aborted",HandleGameEnded);
		EventManager.RemoveListener("Game Ended",HandleGameEnded);
	}
	
	private IEnumerator Assemble()
	{
		yield return new WaitForEndOfFrame();
		SetLadder();
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			EventManager.DispatchEvent(RoomSpawner.EVENT.SPAWN_ROOM_TRIGGER_HIT,new GameEventInfo(this.gameObject));
			// Disabled so the same room cannot ask for a second spawn.
			collider.enabled = false;
		}
	}
	
	private void SetLadder()
	{
		ladder.SetActiveRecursively(showLadder);
		regular.SetActiveRecursively(!showLadder);
	}
	
	private void HandleGameEnded()
	{
		collider.enabled = true;
	}
}

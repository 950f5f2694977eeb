/*
 * Spawns an endless row of rooms. Each room trigger hit removes the oldest room once more than
 * five are held, then places a random prefab 40 units further along x. A game start clears the
 * queue and forces a ladder on the next spawn. Presenting a screen whose name contains "Game
 * Screen" ramps the shared room materials' "_Blend" down, and any other screen ramps it back up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoomSpawner : MonoBehaviour {

	public class EVENT
	{
		public const string SPAWN_ROOM_TRIGGER_HIT = "Spawn Room Trigger Hit";
	}

	public GameObject[] roomPrefabs;
	/// <summary>
	/// Rooms in spawn order, oldest at the front.
	/// </summary>
	private Queue currentRooms;
	public Material[] roomMaterials;
	bool _saturated = false; 
	private bool _firstRoom = true;
	
	// Use this for initialization
	void Start () {
		currentRooms = new Queue();
		EventManager.AddListener(EVENT.SPAWN_ROOM_TRIGGER_HIT,HandleSpawnRoomTriggerHit);
		EventManager.AddListener("Game Started",HandleGameStart);
		EventManager.AddListener("Present Screen",HandlePresentScreen);
		// Starts at 0.3 and rises, matching the non-game screens shown at launch.
		StartCoroutine(DesaturateMaterials());
	}

	void Update () {
	}

	private void HandleGameStart()
	{
		_firstRoom = true;
		// _firstRoom is set before clearing so the next spawned room gets a ladder.
		ClearRooms();
	}

	private void HandleSpawnRoomTriggerHit(GameEventInfo info)
	{
		RemoveRoom();

		// Rooms are 40 units apart along x, measured from the room that was hit.
		Vector3 spawnPos = info.gameObject.transform.position + new Vector3(40, 0, 0);

		SpawnRoom(spawnPos);
	}

	private void SpawnRoom(Vector3 spawnPosition)
	{
		Debug.Log("Spawning room at: " + spawnPosition.ToString());
		GameObject room = Instantiate(roomPrefabs[UnityEngine.Random.Range(0, roomPrefabs.Length)],spawnPosition,Quaternion.identity) as GameObject;
		room.transform.parent = transform;

		if(_firstRoom)
		{
			_firstRoom = false;
			room.GetComponent<Room>().ShowLadder = true;
		}

		AddRoom(room);
	}

	private void AddRoom(GameObject room)
	{
		currentRooms.Enqueue(room);
	}

	private void RemoveRoom()
	{
		// Called before adding, so with six rooms held one goes and the count returns to six.
		if(currentRooms.Count > 5)
		{
			GameObject go = currentRooms.Dequeue() as GameObject;
			Destroy(go);
		}
	}

	private void ClearRooms()
	{
		while(currentRooms.Count > 0)
		{
			GameObject go = currentRooms.Dequeue() as GameObject;
			Destroy(go);
		}
	}

	private void HandlePresentScreen(GameEventInfo info)
	{
		if(info.message.Contains("Game Screen"))
		{
			if(_saturated == false)
			{
				StartCoroutine(SaturateMaterials());
			}
		}
		else
		{
			if(_saturated == true)
			{
				StartCoroutine(DesaturateMaterials());
			}
		}
	}

	private IEnumerator DesaturateMaterials()
	{
		float satLevel = 0.3f;
		
		// Rises by deltaTime per frame, so 0.3 to 0.9 takes about 0.6 seconds.
		while(satLevel <= 0.9f)
		{
			foreach(Material m in roomMaterials)
			{
				m.SetFloat("_Blend", satLevel);
			}
			
			satLevel += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		
		// The flag changes only after the ramp finishes.
		_saturated = false;
	}

	private IEnumerator SaturateMaterials()
	{
		float satLevel = 0.9f;
		
		while(satLevel >= 0.3f)
		{
			foreach(Material m in roomMaterials)
			{
				m.SetFloat("_Blend", satLevel);
			}
			
			satLevel -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		
		_saturated = true;
	}
}

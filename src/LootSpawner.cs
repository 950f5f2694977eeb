/*
 * Spawns loot and bomb prefabs at a point kept just ahead of the player, driven entirely by game
 * events. Every spawned object goes into one of two lists, so a player-killed or game-aborted
 * event can destroy them all and empty the lists. An obstacle-cleared message picks a loot tier,
 * an obstacle approach rolls a random drop, and a clear increment picks a new gem colour and,
 * every sixth time, adds a bomb unless the hat ID contains "deathcap". The gem colour is static,
 * so it is shared by every spawner.
 */
using UnityEngine;
using System.Collections.Generic;

public class LootSpawner : MonoBehaviour 
{

	// Private references
	private Transform character;

	// Public references
	public GameObject gem;
	public GameObject money;
	public GameObject piggy;
	public GameObject egg;
	public GameObject bomb;

	// Keeping track of our gems
	private List<GameObject> currentGems;
	private List<GameObject> currentBombs;

	/// <summary>
	/// Re-randomised on each clear increment and applied to each gem as it spawns.
	/// </summary>
	public static Color currentGemColor;

	/// <summary>
	/// Stays false until a hat-changed event arrives, so no bombs spawn before a hat is selected.
	/// </summary>
	private bool _spawnBombs;

	/// <summary>
	/// Counts clear increments since the last game start or death, and sets the bomb cadence.
	/// </summary>
	private int _clearedCounter;
	
	// Use this for initialization
	void Awake () 
	{
		currentGems = new List<GameObject>();
		currentBombs = new List<GameObject>();

		character = GameObject.FindWithTag("Player").transform;

		EventManager.AddListener(ScreenManager.EVENT.PRESENT_SCREEN, HandleScreenPresent);
		EventManager.AddListener("Player Killed", HandlePlayerKilled);
		EventManager.AddListener("Game Aborted", HandlePlayerKilled);
		EventManager.AddListener("Obstacle Cleared", HandleObstacleCleared);
		EventManager.AddListener("Obstacle Clear Increment", HandleObstacleClearedIncrement);
		EventManager.AddListener("HatChanged_HatManager", HandleHatSelected);
		EventManager.AddListener("Obstacle Approach",HandleObstacleApproach);
		EventManager.AddListener("Game Started", HandleGameStarted);
		// Called once here to pick an initial gem colour. The counter bump it also makes is reset
		// on Game Started.
		HandleObstacleClearedIncrement();
	}

	// Update is called once per frame
	void Update () 
	{
		// Set to current player position
		// Rewrites the position every frame, so the spawner always sits 15 units ahead of the
		// player and 1 unit up.
		transform.position = character.position + new Vector3(15f,1,-0.25f);
	}

	#region Spawn

	private void SpawnGem()
	{
		GameObject instance;
		instance = Instantiate(gem, transform.position, Quaternion.identity) as GameObject;
		// Setting a colour through renderer.material gives this instance its own material, so
		// earlier gems keep their colours.
		instance.renderer.material.SetColor("_Color",currentGemColor);
		currentGems.Add(instance);
	}

	private void SpawnMoney()
	{
		GameObject instance;
		instance = Instantiate(money, transform.position, Quaternion.identity) as GameObject;
		// Money, piggy and egg share the gem list so that one cleanup removes them all.
		currentGems.Add(instance);
	}
	private void SpawnPiggy()
	{
		GameObject instance;
		instance = Instantiate(piggy, transform.position, Quaternion.identity) as GameObject;
		currentGems.Add(instance);
	}
	private void SpawnEgg()
	{
		GameObject instance;
		instance = Instantiate(egg, transform.position, Quaternion.identity) as GameObject;
		currentGems.Add(instance);
	}
	private void SpawnBomb()
	{
		GameObject instance;
		instance = Instantiate(bomb, transform.position, Quaternion.identity) as GameObject;
		currentBombs.Add(instance);
	}

	#endregion

	#region Handlers

	void HandleScreenPresent (GameEventInfo info)
	{
	}
	void HandleGameStarted ()
	{
		_clearedCounter = 0;
	}

	
	void HandlePlayerKilled ()
	{
		foreach(GameObject gem in currentGems)
		{
			// Loot already destroyed elsewhere compares equal to null under Unity's overloaded ==,
			// so it is skipped.
			if(gem != null)
				Destroy(gem);
		}
		currentGems.Clear();

		foreach(GameObject bomb in currentBombs)
		{
			if(bomb != null)
				Destroy(bomb);
		}

		currentBombs.Clear();

		// Restarts the bomb cadence for the next run.
		_clearedCounter = 0;
	}

	void HandleObstacleCleared (GameEventInfo info)
	{
		// int.Parse throws on non-numeric text. A value of 2 spawns two gems at the same spot, and
		// 0, negatives or anything above 4 give an egg.
		int result = int.Parse(info.message);

		switch(result)
		{
		case 1:
			SpawnGem();
			break;
		case 2:
			SpawnGem();
			SpawnGem();
			break;
		case 3:
			SpawnMoney();
			break;
		case 4:
			SpawnPiggy();
			break;
		default:
			SpawnEgg();
			break;
		}
	}

	void HandleObstacleClearedIncrement ()
	{
		// Passes a random hue from 0 to 360 with both other components at 1. The result is written
		// back into currentGemColor through the out parameter.
		ColorExtensions.FromHSV(currentGemColor,new Vector3(Random.Range(0f, 360f),1,1),out currentGemColor);

		_clearedCounter++;

		// Bombs spawn on counts 6, 12, 18 and so on, but only while _spawnBombs is true.
		if(_clearedCounter % 6 == 0 && _spawnBombs == true)
		{
			SpawnBomb();
		}
	}

	void HandleObstacleApproach()
	{
		// The integer Random.Range excludes 10, giving 0–9. That means a 3 in 10 chance of a gem,
		// 1 in 10 for money, 1 in 10 for a piggy, and half the time nothing.
		int result = Random.Range(0,10);

		switch(result)
		{
		case 0:
			SpawnGem();
			break;
		case 1:
			SpawnGem();
			break;
		case 2:
			SpawnGem();
			break;
		case 3:
			SpawnMoney();
			break;
		case 4:
			SpawnPiggy();
			break;
		default:
			break;
		}
	}

	void HandleHatSelected (GameEventInfo info)
	{
		// Substring match, so any hat ID containing "deathcap" turns bombs off.
		if(HatManager.Instance.CurrentHat.ID.Contains("deathcap"))
		{
			_spawnBombs = false;
		}
		else
		{
			_spawnBombs = true;
		}
	}


	#endregion

}

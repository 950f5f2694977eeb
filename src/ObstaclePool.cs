/*
 * Hands out obstacles from four pools, reusing the first inactive instance of a kind or else
 * instantiating a new one parented under this object, so a pool only ever grows. Once
 * CharacterMovement.DistanceTravelled passes a threshold chosen from the current hat, each spawn
 * also rerolls the obstacle's timing. Every pooled object is deactivated when the player is
 * killed, the game is aborted, or the equip or title screen is presented, which frees them all for
 * the next run. Instance is null until Start runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ObstaclePool : MonoBehaviour 
{	
	public GameObject upperLaserPrefab = null;
	public GameObject spikesPrefab = null;
	public GameObject anvilPrefab = null;
	public GameObject lowerLaserPrefab = null;
	
	/// <summary>
	/// Each list holds every instance ever created for its kind, active or not; the inactive
	/// entries are the free ones.
	/// </summary>
	private List<GameObject> upperLaserQueue = null;
	private List<GameObject> anvilQueue = null;
	private List<GameObject> spikeQueue = null;
	private List<GameObject> lowerLaserQueue = null;
	
	private static ObstaclePool _instance = null;
	private Transform _transform = null;
	/// <summary>
	/// Distance the player must exceed before spawned obstacles get random stats; HandleHatSelected
	/// sets it, and 0 means from the start of the run.
	/// </summary>
	private float _activationDistance = 0f;
	
	public	static ObstaclePool 	Instance			 	{ get { return _instance;						} }
	
	private	void					Start(){
		upperLaserQueue = new List<GameObject>();
		anvilQueue = new List<GameObject>();
		spikeQueue = new List<GameObject>();
		lowerLaserQueue = new List<GameObject>();
		
		EventManager.AddListener("Player Killed", HandlePlayerKilled);
		EventManager.AddListener("Present Screen", HandleScreenPresented);
		EventManager.AddListener("HatChanged_HatManager", HandleHatSelected);
		EventManager.AddListener("Game Aborted", HandlePlayerKilled);
		
		// Callers that read Instance before this line get null.
		_instance = this;
		
		_transform = transform;
	}

	public 	GameObject SpawnUpperLaser(Vector3 spawnPosition){
		// Linear scan for a free instance; a null result means every instance of this kind is in
		// use.
		GameObject laser = upperLaserQueue.FirstOrDefault(g => g.active == false);
		if(laser == null){
			// New upper lasers are rotated 180 degrees about Z, and reused ones keep that
			// rotation, so only their position is reset.
			laser = Instantiate(upperLaserPrefab, spawnPosition, Quaternion.Euler(0, 0, 180)) as GameObject;
			upperLaserQueue.Add(laser);
			laser.transform.parent = _transform;
		}else{
			laser.SetActiveRecursively(true);
			laser.transform.position = spawnPosition;
		}
		
		// The test is strictly greater: with a threshold of 50, a spawn at exactly 50 units keeps
		// the previous stats.
		if(CharacterMovement.DistanceTravelled > _activationDistance)
			laser.GetComponent<UpperLaser>().SetRandomStats();
		
		return laser;
	}
	
	public 	GameObject SpawnLowerLaser(Vector3 spawnPosition){
		GameObject laser = lowerLaserQueue.FirstOrDefault(g => g.active == false);
		if(laser == null){
			laser = Instantiate(lowerLaserPrefab, spawnPosition, Quaternion.Euler(0, 0, 0)) as GameObject;
			lowerLaserQueue.Add(laser);
			laser.transform.parent = _transform;
		}else{
			laser.SetActiveRecursively(true);
			laser.transform.position = spawnPosition;
		}
		
		if(CharacterMovement.DistanceTravelled > _activationDistance)
			laser.GetComponent<SewerLaser>().SetRandomStats();
		
		return laser;
	}
	
	public 	GameObject SpawnAnvil(Vector3 spawnPosition){
		GameObject anvil = anvilQueue.FirstOrDefault(g => g.active == false);
		if(anvil == null){
			anvil = Instantiate(anvilPrefab, spawnPosition, Quaternion.Euler(0, 0, 0)) as GameObject;
			anvilQueue.Add(anvil);
			anvil.transform.parent = _transform;
		}else{
			anvil.SetActiveRecursively(true);
			anvil.transform.position = spawnPosition;
		}
		
		// Anvils always get SetStats, with a flag saying whether the threshold has been passed.
		anvil.GetComponent<Anvil>().SetStats(CharacterMovement.DistanceTravelled > _activationDistance);
		
		return anvil;
	}
	
	public 	GameObject SpawnSpikes(Vector3 spawnPosition){
		GameObject spikes = spikeQueue.FirstOrDefault(g => g.active == false);
		if(spikes == null){
			spikes = Instantiate(spikesPrefab, spawnPosition, Quaternion.Euler(0, 0, 0)) as GameObject;
			spikeQueue.Add(spikes);
			spikes.transform.parent = _transform;
		}else{
			spikes.SetActiveRecursively(true);
			spikes.transform.position = spawnPosition;
		}
		
		if(CharacterMovement.DistanceTravelled > _activationDistance)
			spikes.GetComponent<Spikes>().SetRandomStats();
		
		return spikes;
	}
	
	void HandleScreenPresented(GameEventInfo info){
		// Substring match, so any message containing either screen name clears the pools.
		if(info.message.Contains("EquipScreen") || info.message.Contains("Title Screen"))
			ClearAllObstacles();
	}
	
	void HandlePlayerKilled(){
		ClearAllObstacles();
	}
	
	void ClearAllObstacles(){
		// Deactivates every pooled object, active or not, so the next FirstOrDefault in any pool
		// finds a free one.
		foreach(GameObject go in upperLaserQueue)
			go.SetActiveRecursively(false);
		foreach(GameObject go in lowerLaserQueue)
			go.SetActiveRecursively(false);
		foreach(GameObject go in anvilQueue)
			go.SetActiveRecursively(false);
		foreach(GameObject go in spikeQueue)
			go.SetActiveRecursively(false);
	}
	
	void HandleHatSelected(GameEventInfo info){
		// Hat IDs match by substring: an ID containing "xray" gives 50, one containing "viking"
		// gives 200 (checked only if not xray), and anything else gives 0.
		if(HatManager.Instance.CurrentHat.ID.Contains("xray"))
            _activationDistance = 50f;
        else if(HatManager.Instance.CurrentHat.ID.Contains("viking"))
            _activationDistance = 200f;
        else
            _activationDistance = 0f;
	}
	
}

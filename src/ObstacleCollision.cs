/*
 * Dispatches a collision event carrying this obstacle when anything tagged with "Player" enters
 * its trigger. Game activate and deactivate events switch the collider on and off.
 */
using UnityEngine;

public class ObstacleCollision : MonoBehaviour {

	public class EVENT
	{
		public const string COLLISION_WITH_PLAYER = "Obstacle Collision With Player";
	}


	// Use this for initialization
	void Awake () 
	{
		EventManager.AddListener("Game Activated", HandleGameActivated);
		EventManager.AddListener("Game Deactivated", HandleGameDeactivated);
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Contains, so any tag that includes "Player" counts.
		if(other.tag.Contains("Player")) 
		{
			EventManager.DispatchEvent(EVENT.COLLISION_WITH_PLAYER,new GameEventInfo(gameObject));
		}
	}

	#region Handlers
	void HandleGameActivated ()
	{
		collider.enabled = true;
	}
	
	void HandleGameDeactivated ()
	{
		collider.enabled = false;
	}

	#endregion
}

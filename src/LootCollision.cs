/*
 * Registers each loot item's transform in a shared static list and collects the item when the
 * character touches it.
 */
using System.Collections.Generic;
using UnityEngine;

public class LootCollision : MonoBehaviour {

	public class EVENT{
		public const string COLLISION_WITH_PLAYER = "Loot Collision With Player";
	}
	
	public static List<Transform> LootPositions;

	// Use this for initialization
	void Awake () {
		if(LootPositions==null){
			LootPositions = new List<Transform>();
		}
		LootPositions.Add(this.transform);	
	}

	
	void OnTriggerEnter(Collider other)
	{	
		checkForPlayerCollission (other);
	}

	void OnTriggerStay(Collider other)
	{
		// Checking on stay as well as on enter collects loot that is already overlapping once
		// moving starts or the magnet turns on.
		checkForPlayerCollission (other);
	}
	
	void checkForPlayerCollission(Collider c ){
		
		// && binds tighter than ||, so this reads: the name contains Character and the character
		// is either moving or magnetised.
		if (c.gameObject.name.Contains("Character") && CharacterMovement.characterInstance.Moving == true || c.gameObject.name.Contains("Character") && CharacterMovement.characterInstance.Magnet == true)
		{
			EventManager.DispatchEvent(EVENT.COLLISION_WITH_PLAYER, new GameEventInfo(gameObject.name));
			Destroy(gameObject);
		}
	}
	
}

/*
 * When a Player-tagged collider enters the trigger while the character is running, the bomb
 * announces the hit with itself attached and is destroyed.
 */
using UnityEngine;

public class BombCollision: MonoBehaviour 
{
	public class EVENT{
		public const string COLLISION_WITH_PLAYER = "Bomb Collision With Player";
	}	
	
	#region Built In Methods
	
	void Awake()
	{
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag.Contains("Player") && CharacterMovement.characterInstance.Running == true)
		{
			EventManager.DispatchEvent(EVENT.COLLISION_WITH_PLAYER, new GameEventInfo(this.gameObject));
			Destroy(gameObject);
		}
	}
	#endregion
}

/*
 * Sends a pooled obstacle back to its pool by deactivating it once the player is more than 10
 * units past it or it touches an up or down ladder. Each time it is reactivated it turns its child
 * colliders whose names contain "ObstacleCleared" back on; Start finds these once.
 */
using UnityEngine;

public class PooledObject : MonoBehaviour 
{
	private Transform player = null;
	private Collider upperClearedCollider = null;
	private Collider lowerClearedCollider = null;
	
	void Start(){
		if(player == null)
			player = CharacterMovement.characterInstance.transform;
			
		if(upperClearedCollider == null){
			for(int i=0; i < transform.GetChildCount(); i++){
				if(transform.GetChild(i).name.Contains("ObstacleCleared")){
					// The first matching child becomes the upper collider and each later one
					// replaces the lower, so with three matches the last one wins.
					if(upperClearedCollider == null)
						upperClearedCollider = transform.GetChild(i).collider;
					else
						lowerClearedCollider = transform.GetChild(i).collider;
				}
			}
		}
	}
	
	/// <summary>
	/// On the first activation this runs before Start, while both colliders are still null.
	/// </summary>
	void OnEnable(){
		if(upperClearedCollider != null)
			upperClearedCollider.enabled = true;
		if(lowerClearedCollider != null)
			lowerClearedCollider.enabled = true;
	}
	
	void Update () 
    {
        // For example, a player at x=30 and an obstacle at x=19 give 11 > 10, so the obstacle is
        // deactivated and ObstaclePool can hand it out again.
        if((player.position.x - transform.position.x) > 10f)
			gameObject.SetActiveRecursively(false);
	}
	
	void OnTriggerEnter(Collider other){
		if(other.name.Contains("UpLadder") || other.name.Contains("DownLadder"))
			gameObject.SetActiveRecursively(false);
	}
    
}

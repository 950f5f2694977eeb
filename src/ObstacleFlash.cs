/*
 * Flashes this object's material when a collision or clear-increment event reports a game object
 * whose collider is one of triggerCollider. If that object's name contains "Cleared", the flash
 * uses clearedTexture, otherwise hitTexture. The flash sets _Blend to 1 and fades it to 0, and
 * game start or continue resets _Blend to 0.
 */
using UnityEngine;
using System.Collections;

public class ObstacleFlash : MonoBehaviour 
{
	// Public variables
	public Collider[] triggerCollider;
	public Texture2D clearedTexture;
	public Texture2D hitTexture;
	
	void Start () 
	{	
		// Add listeners
		EventManager.AddListener("Obstacle Clear Increment", HandleObstacleCleared);
		EventManager.AddListener(ObstacleCollision.EVENT.COLLISION_WITH_PLAYER, HandleObstacleCollision);
		EventManager.AddListener("Game Started", HandleGameStarted);
		EventManager.AddListener("Game Continued", HandleGameStarted);
	}

	void HandleGameStarted ()
	{
		// Clears any blend left on the material from a previous run.
		renderer.material.SetFloat("_Blend",0f);	// reset blend effect
	}


	void HandleObstacleCollision (GameEventInfo info)
	{
		for(int i = 0; i < triggerCollider.Length; i++ )
		{
			// Each matching array entry starts its own flash coroutine.
			if(info.gameObject.collider == triggerCollider[i])
			{
				if(info.gameObject.name.Contains("Cleared"))
				{
					StartCoroutine(FlashMaterialCleared());
				}
				else
				{
					StartCoroutine(FlashMaterialHit());
				}
			}
		}
	}

	/// <summary>
	/// Same matching as the collision handler, driven by clear increments. It dereferences
	/// info.gameObject, so the event must carry one.
	/// </summary>
	void HandleObstacleCleared (GameEventInfo info)
	{
		for(int i = 0; i < triggerCollider.Length; i++ )
		{
			if(info.gameObject.collider == triggerCollider[i])
			{
				if(info.gameObject.name.Contains("Cleared"))
				{
					StartCoroutine(FlashMaterialCleared());
				}
				else
				{
					StartCoroutine(FlashMaterialHit());
				}
			}
		}
	}


	IEnumerator FlashMaterialCleared()
	{
		float t = 1f;
		renderer.material.SetTexture("_EffectTex",clearedTexture);

		while(t > 0)
		{
			renderer.material.SetFloat("_Blend",t);
			// Falls by 2 per second, so a flash lasts about half a second, roughly 30 frames at 60
			// fps.
			t -= Time.deltaTime * 2;
			yield return new WaitForEndOfFrame();
		}
	}

	IEnumerator FlashMaterialHit()
	{
		float t = 1f;
		renderer.material.SetTexture("_EffectTex",hitTexture);
		
		while(t > 0)
		{
			renderer.material.SetFloat("_Blend",t);
			t -= Time.deltaTime * 2;
			yield return new WaitForEndOfFrame();
		}
	}
}

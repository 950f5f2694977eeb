/*
 * Drives a lower laser's firing loop: after a random start delay it plays the "active" clip on
 * childAnimation, then fades activeLight from black to red over railBurstDelay, and repeats.
 * SetRandomStats, called by ObstaclePool past the hat threshold, stops any running cycle, rerolls
 * speed and delays from the character's speed and restarts it. OnDisable stops the loop when the
 * laser returns to the pool, and "Game Paused" events freeze the clip and hold the loop at its
 * next pass.
 */
using UnityEngine;
using System.Collections;

public class SewerLaser : MonoBehaviour {
	
	public 	float 						railSpeed 				= 1f;
	public 	float 						railFrame 				= 0f;
	public	float 						initialRailDelay 		= 0f;
	public 	float 						railBurstDelay 			= 0f;
	
	public	Animation					childAnimation 		= null;
	public	GameObject					activeLight			= null;
	
	private float 						pauseSpeed 				= 0.0f;
	private bool 						paused 					= false;
	
	void Start(){
		EventManager.AddListener("Game Paused", HandleGamePause);
	}
	
	void Update(){}
	
	private void HandleGamePause(GameEventInfo a_eventInfo){
        // The message must parse as "True" or "False"; the speed is saved before zeroing so that
        // unpausing restores it.
        bool pause = bool.Parse(a_eventInfo.message);

        paused = pause;

        if (pause)
        {
            pauseSpeed = childAnimation["active"].speed;
            childAnimation["active"].speed = 0f;
        }
        else
        {
            childAnimation["active"].speed = pauseSpeed;
        }
    }
	
	/// <summary>
	/// Samples time 0 and then disables the state, so a reused laser shows its first pose without
	/// playing until the cycle starts.
	/// </summary>
	private void OnEnable(){
		childAnimation["active"].enabled = true;
		childAnimation["active"].time = 0;
		childAnimation.Sample();
		childAnimation["active"].enabled = false;
	}
	
	private void OnDisable(){
		StopAllCoroutines();
		childAnimation.Stop();
		childAnimation["active"].enabled = false;
	}
	
	private IEnumerator RailBurstCycle(){
		yield return new WaitForSeconds(initialRailDelay);
		
		childAnimation.Play("active");
		// Waits out the rest of the clip from railFrame at the current speed: length 2, railFrame
		// 0.25 and speed 0.5 give (2 - 0.5) * 2 = 3 seconds.
		yield return new WaitForSeconds((childAnimation["active"].length - (childAnimation["active"].length * railFrame)) * (1/childAnimation["active"].speed));

		float lerpTime = 0;
		
		while(lerpTime < railBurstDelay)
		{			
			lerpTime += Time.deltaTime;
			activeLight.renderer.material.SetColor("_Color", Color.Lerp(Color.black, Color.red, lerpTime/railBurstDelay));
			yield return new WaitForEndOfFrame();
		}
		
		while(true)
		{
			// Pause is checked only here, between cycles, so a fade already running goes on to its
			// end.
			while(paused){ yield return null; }
			childAnimation.Play("active");
			yield return new WaitForSeconds(childAnimation["active"].length * (1/childAnimation["active"].speed));			
			
			lerpTime = 0;
			while(lerpTime < railBurstDelay){
				lerpTime += Time.deltaTime;
				activeLight.renderer.material.SetColor("_Color", Color.Lerp(Color.black, Color.red, lerpTime/railBurstDelay));
				yield return new WaitForEndOfFrame();
			}
		}
		
	}
	
	public void SetRandomStats(){
		StopCoroutine("RailBurstCycle");
		childAnimation.Stop();
		
		// With movementSpeed 6 the reducer is 2: speed falls between 0.5 and 3, and burst delay
		// between 0.4 and 1.8.
		float reducer = (CharacterMovement.characterInstance.movementSpeed - 2) * 0.5f;
		railSpeed = Random.Range(0.5f, 1f + reducer);
		initialRailDelay = Random.Range(0f, 0.5f);
		railBurstDelay = Random.Range(0.6f, 2f) - (reducer * (0.1f));
		
		childAnimation["active"].enabled = true;
		childAnimation["active"].normalizedTime = railFrame;
		childAnimation["active"].speed = railSpeed;
		
		// Started by name so that the string StopCoroutine above can stop it.
		StartCoroutine("RailBurstCycle");
	}
}

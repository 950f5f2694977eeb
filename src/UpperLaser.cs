/*
 * Runs a ceiling laser. An optional 40- or 60-degree swing clip on this object's own Animation is
 * picked by the swing field and started once in Start, and a firing loop runs on childAnimation.
 * The loop waits a random delay, plays the "active" clip, then fades activeLight from black to red
 * over railBurstDelay before playing again. SetRandomStats rolls the loop's timing from the
 * character's speed and starts it; OnDisable stops all coroutines so a pooled laser restarts
 * cleanly, and "Game Paused" events freeze the clip.
 */
using UnityEngine;
using System.Collections;
using System;

public class UpperLaser : MonoBehaviour {
	
	public enum					SWING_ANIMATIONS { NONE, DEG_40, DEG_60 }
	
	public UpperLaser.SWING_ANIMATIONS swing= SWING_ANIMATIONS.NONE;
	public float 				swingSpeed 		= 1f;
	public float 				swingFrame 		= 0f;
	public 	float 				railSpeed 		= 1f;
	public 	float 				railFrame 		= 0f;
	public	float 				initialRailDelay= 0f;
	public 	float 				railBurstDelay 	= 0f;
	
	public	Animation			childAnimation 	= null;
	public	GameObject			activeLight		= null;
	
	private float 				pauseSpeed 		= 0.0f;
	private bool 				paused 			= false;
	
	void Start(){
		// Swing setup happens once per instance, because Start does not run again when the pool
		// reactivates the object.
		switch(swing)
		{
			case SWING_ANIMATIONS.NONE:
				break;
			case SWING_ANIMATIONS.DEG_40:
				animation["Laser40Swing"].speed = swingSpeed;
				animation["Laser40Swing"].normalizedTime = swingFrame;
				animation.Play("Laser40Swing");
				break;
			case SWING_ANIMATIONS.DEG_60:
				animation["Laser60Swing"].speed = swingSpeed;
				animation["Laser60Swing"].normalizedTime = swingFrame;
				animation.Play("Laser60Swing");
				break;
		}
		
		EventManager.AddListener("Game Paused", HandleGamePause);
	}
	
	private void OnEnable(){
		// Resets the laser to frame 0 on each reuse; sampling the enabled state and then disabling
		// it poses the laser without playing.
		childAnimation["active"].time = 0;
		childAnimation["active"].enabled = true;
		childAnimation.Sample();
		childAnimation["active"].enabled = false;
	}
	
	private void OnDisable(){
		StopAllCoroutines();
		childAnimation.Stop();
		childAnimation["active"].enabled = false;
	}
	
	void Update(){}
	
	private void HandleGamePause(GameEventInfo a_eventInfo){
        // The message must parse as "True" or "False"; the saved speed is restored on unpause.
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
	
	private IEnumerator RailBurstCycle(){
		yield return new WaitForSeconds(initialRailDelay);
		
		childAnimation.Play("active");
		// Waits out the remainder of the clip from railFrame, scaled by the clip's speed.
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
			// Pause holds the loop only between cycles.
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
		// At movementSpeed 4 the reducer is 0, giving speed 0.5 to 1 and burst delay 0.6 to 2; at
		// 8 it is 2, giving speed up to 3 and delay 0.4 to 1.8.
		float reducer = (CharacterMovement.characterInstance.movementSpeed - 4) * 0.5f;
		railSpeed = UnityEngine.Random.Range(0.5f, 1f + reducer);
		initialRailDelay = UnityEngine.Random.Range(0f, 0.5f);
		railBurstDelay = UnityEngine.Random.Range(0.6f, 2f) - (reducer * (0.1f));
		
		childAnimation["active"].enabled = true;
		childAnimation["active"].normalizedTime = railFrame;
		childAnimation["active"].speed = railSpeed;
		
		// Started by name, the form that string StopCoroutine calls need.
		StartCoroutine("RailBurstCycle");
	}
}

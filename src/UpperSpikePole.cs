/*
 * Loops a spike pole's "active" clip with a wait of railBurstDelay between plays; Start rolls the
 * timing once from the character's speed. This class has no pause handling and no disable cleanup.
 */
using UnityEngine;
using System.Collections;
using System;

public class UpperSpikePole : MonoBehaviour {
	
	public 	float 				railSpeed 		= 1f;
	public 	float 				railFrame 		= 0f;
	public	float 				initialRailDelay= 0f;
	public 	float 				railBurstDelay 	= 0f;
	
	public	Animation			childAnimation 	= null;
	
	void Start(){
		// The speed is overwritten by SetRandomStats on the next line but one.
		childAnimation["active"].normalizedTime = railFrame;
		childAnimation["active"].speed = railSpeed;
		
		// Stops any cycle and the child animation, rolls the speed, a start delay of up to 0.5 and
		// a burst delay, and then starts the cycle.
		SetRandomStats();
		StartCoroutine("RailBurstCycle");
	}
	
	void Update(){}
	
	private IEnumerator RailBurstCycle(){
		yield return new WaitForSeconds(initialRailDelay);
		
		childAnimation.Play("active");
		// For example, clip length 1.5, railFrame 0 and speed 0.75 give a first wait of 2 seconds.
		yield return new WaitForSeconds((childAnimation["active"].length - (childAnimation["active"].length * railFrame)) * (1/childAnimation["active"].speed));
		
		yield return new WaitForSeconds(railBurstDelay);
		
		while(true)
		{
			childAnimation.Play("active");
			// Each pass plays the clip once, waits its length divided by its speed, then waits
			// railBurstDelay.
			yield return new WaitForSeconds(childAnimation["active"].length * (1/childAnimation["active"].speed));
			
			yield return new WaitForSeconds(railBurstDelay);
		}
	}
	
	public void SetRandomStats(){
		StopCoroutine("RailBurstCycle");
		childAnimation.Stop();
		
		// At movementSpeed 6 the reducer is 1, giving speed 0.5 to 2 and burst delay 0.5 to 1.9.
		float reducer = (CharacterMovement.characterInstance.movementSpeed - 4) * 0.5f;
		railSpeed = UnityEngine.Random.Range(0.5f, 1f + reducer);
		childAnimation["active"].speed = railSpeed;
		initialRailDelay = UnityEngine.Random.Range(0f, 0.5f);
		railBurstDelay = UnityEngine.Random.Range(0.6f, 2f) - (reducer * (0.1f));
		
		StartCoroutine("RailBurstCycle");
	}
}

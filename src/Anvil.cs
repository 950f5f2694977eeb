/*
 * Plays the child's "active" animation in a repeating cycle and dispatches a ground-hit event at a
 * fixed point in each play. SetStats(true) randomises speed and delays, then starts
 * RailBurstCycle, which replays the clip and after each play fades a light from black to red.
 * Game-pause messages freeze the clip by setting its speed to zero and later restore it, and the
 * cycle waits while paused. OnDisable stops the coroutine and the clip.
 */
using UnityEngine;
using System.Collections;

public class Anvil : MonoBehaviour 
{
	public class EVENT
	{
		public const string ANVIL_HIT_GROUND = "Anvil Hit Ground";
	}

	// Public variables
	public float railFrame;
	public float initialRailDelay;
	public float railBurstDelay;
	public float railSpeed = 1f;
	public Animation childAnimation;
	public GameObject activeLight;

	private float pauseSpeed;
	private bool paused;
	

	void Start()
	{
		EventManager.AddListener("Game Paused",HandleGamePause);
	}

	void HandleGamePause (GameEventInfo a_eventInfo)
	{
		// bool.Parse accepts only "True" or "False" in any letter case and throws on anything
		// else.
		bool result = bool.Parse(a_eventInfo.message);

		paused = result;

		if(result)
		{
			// The speed is saved before it is zeroed so that unpausing can restore it.
			pauseSpeed = childAnimation["active"].speed;
			childAnimation["active"].speed = 0;
		}
		else
		{
			childAnimation["active"].speed = pauseSpeed;
		}
	}

	void Update ()
	{
		// Fires on every frame whose normalised time lands between 0.12 and 0.13, so listeners can
		// receive it on several frames of one play.
		if(childAnimation["active"].normalizedTime >= 0.12f && childAnimation["active"].normalizedTime <= 0.13f)
			EventManager.DispatchEvent(EVENT.ANVIL_HIT_GROUND);
	}

	void OnDisable()
	{
		StopAllCoroutines();
		childAnimation.Stop();
		childAnimation["active"].enabled = false;
	}
	
	IEnumerator RailBurstCycle()
	{
		yield return new WaitForSeconds(initialRailDelay);
		childAnimation.Play("active");
		// Waits out the part of the clip after railFrame, in real seconds. For example, length 2
		// s, railFrame 0.25 and speed 2 give (2 − 0.5) × 0.5 = 0.75 s.
		yield return new WaitForSeconds((childAnimation["active"].length - (childAnimation["active"].length * railFrame)) * (1f/childAnimation["active"].speed));
		
		float t = 0f;
		// Interpolata black to red
		while(t < railBurstDelay)
		{
			t+=Time.deltaTime;

			// t/railBurstDelay rises from 0 toward 1. Color.Lerp clamps, so an overshoot on the
			// last frame still gives pure red.
			activeLight.renderer.material.SetColor("_Color",Color.Lerp(Color.black,Color.red,t/railBurstDelay));
			yield return new WaitForEndOfFrame();
		}
		
		while(true)
		{
			// Pause is checked only before each replay, not during the wait or the fade.
			while(paused)
			{
				yield return null;
			}
			childAnimation.Play("active");
			
			// Full clip length divided by speed, for example 2 s at speed 0.5 gives a 4 s wait.
			yield return new WaitForSeconds(childAnimation["active"].length * (1f/childAnimation["active"].speed));

			// Interpolata black to red
			t=0;
			while(t < railBurstDelay)
			{
				t+=Time.deltaTime;

				activeLight.renderer.material.SetColor("_Color",Color.Lerp(Color.black,Color.red,t/railBurstDelay));
				yield return new WaitForEndOfFrame();
			}
		}
	}

	public void SetStats(bool random)
	{
		childAnimation["active"].enabled = true;

		if(random)
		{
			// speedUp grows with movement speed above 4. At speed 6 it is 1, so railSpeed falls in
			// 0.5–2 and railBurstDelay in 0.5–1.9. Below speed 4 it goes negative.
			float speedUp = (CharacterMovement.characterInstance.movementSpeed - 4f) * 0.50f; // startspeed
		
			railSpeed = Random.Range(0.5f,1+speedUp);
			initialRailDelay = Random.Range(0f,0.5f);
			railBurstDelay = Random.Range(0.6f,2f) - (speedUp * 0.10f);
			childAnimation["active"].normalizedTime = railFrame;
			childAnimation["active"].speed = railSpeed;
			
			// Started by name, and OnDisable's StopAllCoroutines ends it.
			StartCoroutine("RailBurstCycle");
			
		}
		else
		{
			// Rewinds to time 0 and samples so the object shows the first frame before the state
			// is disabled.
			childAnimation["active"].time = 0;
			childAnimation.Sample();
			childAnimation["active"].enabled = false;
		}
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Cycles a spike trap. The "active" clip on childAnimation is posed at normalized time 0.38 until
/// SetRandomStats starts RailBurstCycle, which plays the clip and then waits railBurstDelay between
/// plays. Each frame the on light shows while the clip is between 0.25 and 0.75 of its length, and
/// the off light shows otherwise. Pause events freeze the clip and hold the loop, and disabling
/// stops the cycle so the trap can be reused.
/// </summary>
public class Spikes : MonoBehaviour 
{
	public	float				railSpeed = 1f;
	public 	float 				railFrame = 0.38f;
	public	float 				initialRailDelay = 0f;
	public 	float 				railBurstDelay = 0f;
	
	public	Animation			childAnimation = null;
	public	GameObject			onlight = null;
	public	GameObject			offLight = null;
	
	private	bool				_randomSet = false;
	private float 				pauseSpeed = 0.0f;
	private bool 				paused = false;
	
	private void Start () {
		_randomSet = false;
		childAnimation["active"].enabled = true;
		childAnimation["active"].normalizedTime = 0.38f;
		// Sampling and then disabling the state poses the spikes at 0.38 without playing the clip.
		childAnimation.Sample();
		childAnimation["active"].enabled = false;
		
		EventManager.AddListener("Game Paused", HandleGamePause);
	}

	private void OnEnable(){
		// Runs on every reuse from the pool, and also resets the state's weight to 1.
		_randomSet = false;
		childAnimation["active"].weight = 1f;
		childAnimation["active"].enabled = true;
		childAnimation["active"].normalizedTime = 0.38f;
		childAnimation.Sample();
		childAnimation["active"].enabled = false;
	}
	
	private void OnDisable(){
		StopCoroutine("RailBurstCycle");
		childAnimation.Stop();
		childAnimation["active"].enabled = false;
	}
	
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

	void Update(){
		// For example, a clip at normalized time 0.5 shows the on light, and one at 0.8 shows the
		// off light.
		if(childAnimation["active"].normalizedTime > 0.25f && 
		   childAnimation["active"].normalizedTime < 0.75f)
		{
			onlight.gameObject.SetActiveRecursively(true);
			offLight.gameObject.SetActiveRecursively(false);
		}else{
			onlight.gameObject.SetActiveRecursively(false);
			offLight.gameObject.SetActiveRecursively(true);
		}
	}
	
	private IEnumerator RailBurstCycle(){
		yield return new WaitForSeconds(initialRailDelay);
		
		childAnimation.Play("active");
		// With clip length 1, railFrame 0.38 and speed 1, this first wait is 0.62 seconds.
		yield return new WaitForSeconds((childAnimation["active"].length - (childAnimation["active"].length * railFrame)) * (1/childAnimation["active"].speed));

		yield return new WaitForSeconds(railBurstDelay);
		
		while(true)
		{
			// Pause is honoured only here, between plays.
			while(paused){ yield return null; }
			childAnimation.Play("active");
			yield return new WaitForSeconds(childAnimation["active"].length * (1/childAnimation["active"].speed));
			
			yield return new WaitForSeconds(railBurstDelay);
		}
	}
	
	public void SetRandomStats(){
		childAnimation["active"].enabled = true;
		childAnimation["active"].normalizedTime = 0.38f;
		childAnimation.Sample();
		childAnimation["active"].enabled = false;
		
		railSpeed = Random.Range(0.75f, 1.25f);
		initialRailDelay = 0f;
		// The sum of two rolls lands between 0.8 and 1.4 seconds and clusters near 1.1.
		railBurstDelay = Random.Range(0.4f, 0.7f) + Random.Range(0.4f, 0.7f);
		
		childAnimation["active"].enabled = true;
		childAnimation["active"].normalizedTime = railFrame;
		childAnimation["active"].speed = railSpeed;
		_randomSet = true;
		// Started by name so that OnDisable's string StopCoroutine can stop it.
		StartCoroutine("RailBurstCycle");
	}
}

/*
 * Plays game audio in response to events. Start subscribes to sound toggles, collisions, death and
 * the character stopping or moving, loads the background clip and fades it in when sound is on.
 * The background and the stopped-character loop each fade with coroutines started by name, so each
 * handler can stop the opposing fade before starting its own. Effect sounds play only while sound
 * is enabled.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

	public AudioClip backgroundTrack;
	public AudioClip[] stoppedSounds;
	public AudioClip deathSound;
	public AudioClip collectionSound;
	public AudioClip collisionSound;
	public AudioSource backGroundAudio;
	public AudioSource soundEffects;
	public AudioSource stoppedEffects;

	// Use this for initialization
	void Start () {
		EventManager.AddListener("Sound Toggled On",HandleSoundEnabled);
		EventManager.AddListener("Sound Toggled Off", handleSoundDisabled);
		EventManager.AddListener("Obstacle Collision With Player", HandleObstacleCollision);
		EventManager.AddListener("Bomb Collision With Player", HandleObstacleCollision);
		EventManager.AddListener("Loot Collision With Player", HandleLootCollected);
		EventManager.AddListener("Player Killed", HandlePlayerKilled);
		EventManager.AddListener("Character Stopped", HandlePlayerStopped);
		EventManager.AddListener("Character Started", HandlePlayerMoving);

		backGroundAudio.clip = backgroundTrack;
		
		if(Settings.Instance.SoundEnabled)
		{
			// Started by name so the toggle handlers can stop it.
			StartCoroutine("FadeBackgroundIn");
		}
	}

	private void HandleSoundEnabled()
	{
		StopCoroutine("FadeBackgroundOut");
		StartCoroutine("FadeBackgroundIn");
	}

	private void handleSoundDisabled()
	{
		StopCoroutine("FadeBackgroundIn");
		StartCoroutine("FadeBackgroundOut");
	}

	private IEnumerator FadeBackgroundIn()
	{
		// Always restarts from silence, rising by deltaTime per frame, about one second to full.
		backGroundAudio.Play();
		backGroundAudio.volume = 0;
		
		while(backGroundAudio.volume < 1)
		{
			backGroundAudio.volume += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}

	private IEnumerator FadeBackgroundOut()
	{
		// Always starts from full volume, so a fade-out interrupting a fade-in jumps up first.
		backGroundAudio.volume = 1;
		
		while(backGroundAudio.volume > 0)
		{
			backGroundAudio.volume -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		
		// The source stops only once the volume reaches 0.
		backGroundAudio.Stop();
	}

	private void HandleObstacleCollision()
	{
		if(Settings.Instance.SoundEnabled)
		{
			soundEffects.PlayOneShot(collisionSound);
		}
	}

	private void HandlePlayerKilled()
	{
		if(Settings.Instance.SoundEnabled)
		{
			soundEffects.PlayOneShot(deathSound);
			// The death sound also fades out any stopped-character loop.
			HandlePlayerMoving();
		}
	}

	private void HandleLootCollected()
	{
		if(Settings.Instance.SoundEnabled)
		{
			soundEffects.PlayOneShot(collectionSound);
		}
	}

	private void HandlePlayerStopped()
	{
		if(Settings.Instance.SoundEnabled)
		{
			// Halts any fade-out still running so it cannot silence the new clip.
			StopCoroutine("FadeOutStoppedSound");
			// Random.Range on ints excludes the top value, so every clip can be chosen.
			stoppedEffects.clip = stoppedSounds[Random.Range(0, stoppedSounds.Length)];
			stoppedEffects.Play();
			stoppedEffects.volume = 1;
		}
	}

	private void HandlePlayerMoving()
	{
		// Runs whatever the sound setting, so a playing loop still fades when sound is off.
		StopCoroutine("FadeInStoppedSound");
		StartCoroutine("FadeOutStoppedSound");
	}

	private IEnumerator FadeInStoppedSound()
	{
		stoppedEffects.Play();
		stoppedEffects.volume = 0;
		
		while(stoppedEffects.volume < 1)
		{
			stoppedEffects.volume += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}

	private IEnumerator FadeOutStoppedSound()
	{
		while(stoppedEffects.volume > 0)
		{
			// Three times faster than the background, about a third of a second.
			stoppedEffects.volume -= Time.deltaTime * 3;
			yield return new WaitForEndOfFrame();
		}
		
		stoppedEffects.Stop();
	}
}

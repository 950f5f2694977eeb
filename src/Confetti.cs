/*
 * Fires a burst of confetti when a wager completes or a score is beaten.
 */
using UnityEngine;
using System.Collections;

public class Confetti : MonoBehaviour {
	private ParticleSystem _particles;
	// Use this for initialization
	void Start () {
		_particles = GetComponent<ParticleSystem>();
		EventManager.AddListener("Current Wager Complete", HandleEmission);
		EventManager.AddListener("Gamecenter Score Beaten", HandleEmission);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void HandleEmission()
	{
		StartCoroutine(EmitParticles());
	}
	
	private IEnumerator EmitParticles()
	{
		// Emits 30 particles, one per frame. Each gets a random hue in 0–360 at full saturation
		// and value, passed through FromHSV.
		for(int i = 0; i < 30; i++)
		{
			Color newcolor = new Color(1f, 1f, 1f, 1f);
			newcolor.FromHSV(new Vector3(Random.Range(0f, 360f), 1f, 1f), out newcolor);
			
			_particles.startColor = newcolor;
			_particles.Emit(1);
			yield return new WaitForEndOfFrame();
		}
	}
}

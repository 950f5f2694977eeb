/*
 * A pause screen that eases a background value from 0 to 1 over about a second when presented and
 * back to 0 when dismissed.
 */
using UnityEngine;
using System.Collections;

public class PausedScreen : GameScreen {

	/// <summary>
	/// Kept within 0 to 1 by the clamps in both fades.
	/// </summary>
	private float _backgroundLerp;
	
	protected override void Awake () {
		base.Awake ();
	}

	public override void PresentScreen()
	{
		base.PresentScreen();
		StartCoroutine("FadeInBackground");
	}

	public override void DismissScreen()
	{
		base.DismissScreen();
		// Coroutines are started by name so they can be stopped by name, keeping the two fades
		// from pulling the value both ways at once.
		StopCoroutine("FadeInBackground");
		StartCoroutine("FadeOutBackground");
	}

	private IEnumerator FadeInBackground()
	{
		while(_backgroundLerp < 1f)
		{
			_backgroundLerp = Mathf.Clamp(_backgroundLerp + Time.deltaTime, 0f, 1f);
			yield return null;
		}
	}

	private IEnumerator FadeOutBackground()
	{
		while(_backgroundLerp > 0f)
		{
			_backgroundLerp = Mathf.Clamp(_backgroundLerp - Time.deltaTime, 0f, 1f);
			yield return null;
		}
	}
}

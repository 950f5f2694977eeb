using UnityEngine;

public class PausedScreen : GameScreen {

	private float _backgroundLerp;
	
	protected override void Awake () {
		base.Awake ();
	}

	/// <summary>
	/// The fade coroutines are looked up by name, so each must exist on this class when called.
	/// </summary>
	public override void PresentScreen()
	{
		base.PresentScreen();
		StartCoroutine("FadeInBackground");
	}

	public override void DismissScreen()
	{
		base.DismissScreen();
		StopCoroutine("FadeInBackground");
		StartCoroutine("FadeOutBackground");
	}
}

/*
 * A post-game screen with two panel references whose present and dismiss do nothing.
 */
using UnityEngine;

public class PostGameScreen : GameScreen {

	public GameObject leftPanel;
	public GameObject rightPanel;
	bool _facebookSelected = false;

	protected override void Awake () {
		base.Awake ();
	}

	public override void PresentScreen()
	{
	}

	public override void DismissScreen()
	{
	}
}

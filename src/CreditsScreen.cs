/*
 * A screen whose present and dismiss just defer to GameScreen.
 */
using UnityEngine;

public class CreditsScreen : GameScreen {

	/// <summary>
	/// The base Awake is not called, so the screen name and animator stay uncached.
	/// </summary>
	protected override void Awake()
	{
	}

	public override void PresentScreen()
	{
		base.PresentScreen();
	}

	public override void DismissScreen()
	{
		base.DismissScreen();
	}
}

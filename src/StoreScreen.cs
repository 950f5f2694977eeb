/*
 * A store screen with a presented-event name whose present and dismiss do nothing.
 */
using UnityEngine;

public class StoreScreen : GameScreen {

	public class EVENT
	{
		public const string SCREEN_PRESENTED = "Store Screen Presentd";
	}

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

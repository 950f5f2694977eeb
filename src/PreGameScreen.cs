/*
 * A pre-game screen whose loading routine waits three seconds, then presents "InGameScreen" and
 * announces the game start.
 */
using UnityEngine;
using System.Collections;

public class PreGameScreen : GameScreen {

	public class EVENT
	{
		public const string GAME_STARTED = "Game Started";
	}

	protected override void Awake () {
		base.Awake ();
	}

	private IEnumerator LoadingCycle()
	{
		yield return new WaitForSeconds(3);
		// The in-game screen is requested before "Game Started" goes out.
		EventManager.DispatchEvent("Present Screen", new GameEventInfo("InGameScreen"));
		EventManager.DispatchEvent(EVENT.GAME_STARTED);
	}

	public override void PresentScreen()
	{
	}
	
	public override void DismissScreen()
	{
	}
}

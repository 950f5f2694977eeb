/*
 * Dispatches "Game Started" whenever HandleClick is called.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour 
{
	public void HandleClick () 
	{
		EventManager.DispatchEvent("Game Started");
	}
}

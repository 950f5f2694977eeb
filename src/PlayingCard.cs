/*
 * Only declares two event-name constants; every method body is empty, so the component has no
 * behaviour of its own.
 */
using UnityEngine;

public class PlayingCard : MonoBehaviour 
{
	public class EVENT{
		public const string PLAYING_CARD_SELECTED = "Playing Card Selected";
		public const string DOUBLE_SELECTED = "Double Selected";
	}
	
	void Awake (){
	}
	
	void OnEnable(){
	}
	
	void OnDisable(){
	}
	
	private void HandleDoubleSelected(){
	}
	
	void Update(){}
}

/*
 * Turns pointer presses and releases on the attached UI element into global in-game touch events
 * that other scripts listen for.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	void IPointerDownHandler.OnPointerDown( PointerEventData eventData )
	{
		EventManager.DispatchEvent( "In Game Touch Down" );
	}
	
	void IPointerUpHandler.OnPointerUp( PointerEventData eventData )
	{
		EventManager.DispatchEvent( "In Game Touch Up" );
	}
}

/*
 * Declares an empty component, so attaching it changes nothing at runtime.
 */
using UnityEngine;

public class FacebookConnection : MonoBehaviour {
	
}

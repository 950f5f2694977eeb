/*
 * Asks Play Game Services to sign the player in once, when the component starts.
 */
using UnityEngine;
using Prime31;


public class GPSGManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PlayGameServices.authenticate();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

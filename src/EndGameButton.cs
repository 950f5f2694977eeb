/*
 * Carries no behaviour: Start and Update are empty, so attaching it changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGameButton : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

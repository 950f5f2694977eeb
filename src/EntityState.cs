/*
 * Carries no behaviour: Start and Update are empty, so attaching it changes nothing.
 */
using UnityEngine;

public class EntityState : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}

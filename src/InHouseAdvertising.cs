/*
 * Opens a fixed store page through Application.OpenURL whenever the button on the same object is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;


public class InHouseAdvertising : MonoBehaviour {

	private Button m_button; 

	// Use this for initialization
	void Start () {

		m_button = GetComponent<Button> ();

		m_button.onClick.AddListener (HandleClick);

	}




	



	private void HandleClick(){

		Application.OpenURL ("http://play.google.com/store/apps/details?id=com.solnolix.zensnake");

	}







}

/*
 * Makes the attached button close whichever modal is currently shown when it is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class DissmissDialogButton : MonoBehaviour {
	
	void Awake()
	{		
		GetComponent<Button>().onClick.AddListener(OnClick);
	}
	
	private void OnClick()
	{
		//Dimiss Modal
		ScreenManager.DismissCurrentModal();
	}
}

/*
 * Opens the dialog named in the inspector as a modal through ScreenManager when the Button on the
 * same object is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowDialogButton : MonoBehaviour
{
	[SerializeField]
	private string m_targetDialog;

	private Button m_button;
	
	// Use this for initialization
	private void Start ()
	{
		m_button = GetComponent<Button>();
		m_button.onClick.AddListener(HandleButtonClick);
	}

	private void HandleButtonClick()
	{
		ScreenManager.SetModal(m_targetDialog);
	}
}

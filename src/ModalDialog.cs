using UnityEngine;

/// <summary>
/// A dialog ScreenManager shows over the current screen; its name comes from the GameObject, as a
/// GameScreen's does.
/// </summary>
public class ModalDialog : MonoBehaviour
{
	private string m_dialogName;

	public string DialogName
	{
		get { return m_dialogName; }
	}

	protected virtual void Awake()
	{
		m_dialogName = name;
	}

	public virtual void PresentModal()
	{
		gameObject.SetActive(true);
	}

	public virtual void DismissModal()
	{
		gameObject.SetActive(false);
	}
}

/*
 * Base class for screens. Awake caches the object name and any Animator. PresentScreen activates
 * the object, fires the "Enabled" trigger when an animator exists and announces the screen name
 * through "Present Screen". DismissScreen only deactivates it.
 */
using UnityEngine;

public class GameScreen : MonoBehaviour {

	private string m_screenName;
	private Animator m_animator;

	public string ScreenName
	{
		get { return m_screenName; }
	}

	protected virtual void Awake()
	{
		// Subclasses that override Awake without calling this leave the name null.
		m_screenName = name;
		m_animator = GetComponent<Animator>();
	}

	public virtual void PresentScreen()
	{
		gameObject.SetActive(true);

		if (m_animator)
		{
			m_animator.SetTrigger("Enabled");
		}

		EventManager.DispatchEvent("Present Screen", new GameEventInfo(m_screenName));
	}

	public virtual void DismissScreen()
	{
		gameObject.SetActive(false);
	} 

	protected virtual void ModalPresented()
	{
	}
	
	protected virtual void ModalDismissed()
	{
	}
}

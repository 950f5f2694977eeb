/*
 * Keeps one GameScreen and at most one ModalDialog showing among this object's children. Start
 * collects and deactivates them, subscribes to death and start events, waits a frame, then
 * presents m_initalScreen. The static calls go through Instance and look up by name, dismissing
 * the current screen or modal first, so a name with no match leaves nothing presented.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class ScreenManager : MonoBehaviour 
{
	public class EVENT
	{
		public const string PRESENT_SCREEN	= "Present Screen";
		public const string MODAL_DISMISSED = "Modal Dismissed";
	}

	[SerializeField]
	private string m_initalScreen = "Title Screen";

	private List<GameScreen> m_gameScreens;
	private GameScreen m_currentScreen;

	private List<ModalDialog> m_modalDialogs;
	private ModalDialog m_currentModalDialog;

	static ScreenManager Instance
	{
		get;
		set;
	}

	void Awake ()
	{
		// Static calls work only after this Awake has run. Until Start fills the list, lookups
		// find nothing.
		Instance = this;
		m_gameScreens = new List<GameScreen>();
	}
	
	IEnumerator Start ()
	{
		// GetComponentsInChildren skips inactive objects by default, so screens must be active
		// when Start runs to be found.
		GameScreen[] screenList = GetComponentsInChildren<GameScreen>();
		m_gameScreens = screenList.ToList();
		m_gameScreens.ForEach(a_gameScreen =>
		{
			a_gameScreen.gameObject.SetActive(false);
		});


		ModalDialog[] dialogList = GetComponentsInChildren<ModalDialog>();
		m_modalDialogs = dialogList.ToList();
		m_modalDialogs.ForEach(a_modalDialog =>
		{
			a_modalDialog.gameObject.SetActive(false);
		});

		EventManager.AddListener("Player Killed", HandlePlayerKilled);
		EventManager.AddListener("Game Started", HandleGameStarted);

		// The initial screen is presented one frame after everything is deactivated.
		yield return null;

		Internal_SetScreen(m_initalScreen);
	}

	public static void SetScreen(string a_screenName)
	{
		Instance.Internal_SetScreen(a_screenName);
	
		// Logged even when no screen matches the name.
		Analytics.LogEvent("Screen",a_screenName);
	}

	public static void SetModal(string a_modalName)
	{
		Instance.Internal_SetModal(a_modalName);
		Analytics.LogEvent("Dialog",a_modalName);
	}

	public static void DismissCurrentModal()
	{
		Instance.Internal_DismissCurrentModal();
		// Dispatched even when no modal was open.
		EventManager.DispatchEvent(EVENT.MODAL_DISMISSED);
	}

	void Internal_SetScreen(string a_screenName)
	{
		if (m_currentScreen != null)
		{
			m_currentScreen.DismissScreen();
		}

		// With duplicate names, the first child in hierarchy order wins.
		GameScreen result = m_gameScreens.FirstOrDefault(a_gameScreen => a_gameScreen.ScreenName == a_screenName);
		
		if (result != null)
		{
			m_currentScreen = result;
			m_currentScreen.PresentScreen();
		}
	}

	void Internal_SetModal(string a_modalName)
	{
		if (m_currentModalDialog != null)
		{
			m_currentModalDialog.DismissModal();
			// Cleared before the lookup so an unmatched name leaves no modal referenced.
			m_currentModalDialog = null;
		}

		ModalDialog result = m_modalDialogs.FirstOrDefault(a_modalDialog => a_modalDialog.DialogName == a_modalName);
		
		if (result != null)
		{
			m_currentModalDialog = result;
			m_currentModalDialog.PresentModal();
		}
	}

	void Internal_DismissCurrentModal ()
	{
		if (m_currentModalDialog != null)
		{
			m_currentModalDialog.DismissModal();
			m_currentModalDialog = null;
		}
	}


	#region Event Handlers
	void HandlePlayerKilled()
	{
		Internal_SetScreen("Kill Screen");
	}

	void HandleGameStarted ()
	{
		Internal_SetScreen("Game Screen");
	}
	#endregion

}

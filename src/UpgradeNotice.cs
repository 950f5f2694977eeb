/*
 * Shows an upgrade dialog to returning players. On any screen presentation while this object is
 * active, it compares the saved "Version" against the current one. When the saved one is lower it
 * records and saves the current version, and shows "Upgrade Dialog" only if save data existed
 * beforehand.
 */
using UnityEngine;

public class UpgradeNotice : MonoBehaviour
{
	[SerializeField]
	private float m_currentVersion = 1.5f;

	private void Awake()
	{
		EventManager.AddListener("Present Screen", HandleScreenPresented);
	}

	private void HandleScreenPresented()
	{
		if (gameObject.activeSelf)
		{
			// Checked before saving, so a first run writes the version but shows no dialog.
			bool bDataExists = Data.Exists();
			// A missing key reads as "0", so any positive current version counts as newer.
			float fSaveVersionNumber = float.Parse(Data.GetSaveDataForKey("Version", "0").ToString());

			Debug.Log("VERSION: " + fSaveVersionNumber + "Current Version: "  + m_currentVersion + "Show Notice: " + (fSaveVersionNumber < m_currentVersion));

			if (fSaveVersionNumber < m_currentVersion)
			{
				Data.AddSaveData("Version", m_currentVersion);
				Data.Save();

				if (bDataExists)
				{
					ScreenManager.SetModal("Upgrade Dialog");
				}
			}
		}
	}
}

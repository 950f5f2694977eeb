/*
 * Flips the global sound setting when the Button on this object is clicked and shows the matching
 * on or off sprite. Start syncs the sprite to the current setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggle : MonoBehaviour
{
	[SerializeField]
	private Image m_buttonImage;
	[SerializeField]
	private Sprite m_onSprite;
	[SerializeField]
	private Sprite m_offSprite;

	private Button m_button;

	private void Start ()
	{
		m_button = GetComponent<Button>();
		m_button.onClick.AddListener(HandleButtonClick);
		UpdateButtonImage();
	}

	private void HandleButtonClick()
	{
		Debug.Log("Button Clicked");
		// The image is updated after the toggle so it shows the new state.
		Settings.Instance.SoundEnabled = !Settings.Instance.SoundEnabled;
		UpdateButtonImage();
	}

	private void UpdateButtonImage()
	{
		if (Settings.Instance.SoundEnabled)
		{
			m_buttonImage.sprite = m_onSprite;
		}
		else
		{
			m_buttonImage.sprite = m_offSprite;
		}
	}
}

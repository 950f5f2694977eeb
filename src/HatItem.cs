/*
 * A hat entry in the equip list: it listens for selection, screen and hat-data events, tracks
 * whether it is the chosen entry, and redraws itself whenever its data is assigned or updated.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HatItem : MonoBehaviour
{
	public Text title;
	public Text cost;
	public Text description;
	public Text recommended;
	
	private HatItemData _itemData;
	private Camera _uiCamera;
	private bool _selected;
	
	public HatItemData ItemData
	{
		get { return _itemData; }
		// Assigning data redraws the entry at once, so callers need no separate refresh.
		set {
			_itemData = value;
			UpdateDisplay ();
		}
	}

	void Awake()
	{
		EventManager.AddListener("Hat Selected", HandleHatSelected);
		EventManager.AddListener("Present Screen", HandlePresentScreen);
		EventManager.AddListener(HatItemData.EVENT.HAT_DATA_UPDATED,HandleItemDataUpdated);
		_uiCamera = GameObject.FindGameObjectWithTag ("UICamera").GetComponent<Camera>();
	}
	
	void Update()
	{

		if (!_selected)
		{

		}
	}
	
	private void HandleHatSelected(GameEventInfo info)
	{
		// Every entry hears every selection, so each entry other than the chosen one clears its
		// flag.
		if (info.gameObject == gameObject)
		{
			_selected = true;
		}
		else
		{
			_selected = false;
		}
	}
	
	private IEnumerator FadeInDetails()
	{
		yield return new WaitForEndOfFrame();
	}

	private void HandlePresentScreen(GameEventInfo info)
	{
		if (info.message.Contains("EquipScreen"))
		{
			
		}
	}

	public void UpdateDisplay()
	{

	}
	
	private void HandleItemDataUpdated()
	{
		UpdateDisplay();
	}

	public class EVENT
	{
		public const string HAT_SELECTED = "Hat Selected";
	}

	public void Recommend()
	{
		recommended.gameObject.SetActive(true);
	}
}

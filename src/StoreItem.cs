/*
 * A store list entry that expands when chosen. Every entry hears the selection event: the chosen
 * one shows its cost and description and starts its fade coroutine, and the others hide them and
 * stop it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StoreItem: MonoBehaviour 
{
	public Text title;
	public Text cost;
	public Text description;
	
	private bool _selected;
	
	private StoreItemData _itemData;
	
	public StoreItemData ItemData
	{
		get { return _itemData; }
		set {
			_itemData = value;
			UpdateDisplay ();
		}
	}
	
	public void Purchase()
	{
		Debug.Log("Attempting to purchase: " + _itemData.Identifier);
	}
	
	void Awake()
	{
		EventManager.AddListener(StoreListBehaviour.EVENT.STORE_ITEM_SELECTED, HandleStoreListItemSelected);
	}
	
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
	
	private void EnableHighlight()
	{
		cost.enabled = true;
		description.enabled = true;
		// The coroutine is started by name because StopCoroutine with a string only stops
		// coroutines started the same way.
		StartCoroutine ("FadeInDetails");
		_selected = true;
	}
	
	private void DisableHighlight()
	{
		StopCoroutine ("FadeInDetails");
		cost.enabled = false;
		description.enabled = false;
		_selected = false;
	}
	
	private void HandleStoreListItemSelected(GameEventInfo info)
	{
		if (info.gameObject.Equals(gameObject))
		{
			EnableHighlight();
		}
		else
		{
			DisableHighlight();
		}
	}
	
	private void UpdateDisplay()
	{
	}
	
	private IEnumerator FadeInDetails()
	{
		yield return new WaitForEndOfFrame();
	}
	
	#region Event Handlers
	
	private void HandleRestoreComplete(GameEventInfo info)
	{
		// Rereads the bought flag from save data before redrawing.
		_itemData.SetPurchaseStatus();
		UpdateDisplay();
	}
	#endregion
}

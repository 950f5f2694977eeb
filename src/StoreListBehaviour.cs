/*
 * Holds the store list data and the selection event name that each StoreItem listens for. An item
 * update restarts the list refresh coroutine, which waits for the end of the frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoreListBehaviour: MonoBehaviour
{
	public GameObject storeItemPrefab;
	
	public GameObject blankitemPrefab;
	private List<StoreItemData> itemData;
	
	public 	class EVENT{
		public const string STORE_ITEM_SELECTED = "Store Item Selected";
	}
	
	void Update()
	{
		
	}
	
	public GameObject CurrentItem
	{
		get { return _currentItem; }
	}
	
	private GameObject _currentItem;
	
	private void HandleStoreItemUpdated(GameEventInfo e){
		
		StartCoroutine (UpdateList ());
	}
	
	private IEnumerator UpdateList(){
		yield return new WaitForEndOfFrame ();
	}
	
	private void ResetListPosition()
	{
	}
	
	private void SetItemData()
	{
	}
}

/*
 * Describes one store product with a display price string, and tracks whether it is bought through
 * a save key made of its product id plus _purchased. A purchase is confirmed when the success
 * event's message matches the product id.
 */
using System;
using UnityEngine;

public class StoreItemData 
{
	private string _description;
	private string _title;
	private string _cost;
	private string _iosProductId;
	
	private bool purchased;
	
	public bool IsPurchased {
		get{
			// Consumables can be bought again, so they never report as bought.
			if (!consumable) {
				return purchased;
			} else {
				return false;
			}
		}
		}
	public bool consumable;
	public Action HandlePurchase;
	
	public 	class EVENT{
		public const string STORE_ITEM_UPDATED = "Store Item Updated";
	}
	public string Title
	{
		get { return _title; }
	}
	
	public string Description
	{
		get { return _description; }
	}
	
	public string Cost
	{
		get { return _cost; }
	}
	
	public string Identifier
	{
		get { return _iosProductId; }
	}
	
	
	public StoreItemData(string title, string cost, string description, string iosProductId)
	{
		_title = title;
		_cost = cost;
		_description = description;
		_iosProductId = iosProductId;
		
		SetPurchaseStatus ();
	}
	
	public void AppendToTitle(string appendix)
	{
		_title = _title + " " + appendix;
	}

	#region Event Handlers
	
	public void ConfirmPurchase()
	{
		if(HandlePurchase!=null){
			HandlePurchase();
		}
		purchased = true;

		// Consumables are not saved, so the reread below puts their flag back to the stored value.
		if (!consumable) {
			Data.AddSaveData (_iosProductId + "_purchased", purchased);
		}

		SetPurchaseStatus ();
		EventManager.DispatchEvent(EVENT.STORE_ITEM_UPDATED);
	}
	
	public void HandlePurchaseSuccess(GameEventInfo e)
	{
		if (e.message == _iosProductId)
		{
			ConfirmPurchase();

		}
	}

	public void HandleStoreItemsUpdated(GameEventInfo e){
		
		if((bool)Data.GetSaveDataForKey("freeHats", false)){
			
			if (!consumable) {
				// With free hats on, the current flag is written back before it is reread.
				Data.AddSaveData (_iosProductId + "_purchased", purchased);
			}

			SetPurchaseStatus ();
		}
	}
	
	
	
	public void SetPurchaseStatus(){
		purchased = (bool) Data.GetSaveDataForKey(_iosProductId+"_purchased", false);
	}
	
	#endregion
}

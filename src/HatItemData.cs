/*
 * Holds one hat's shop details and works out its current price. The price starts from the
 * downloaded price or the default, then UpdateCostForDiscount sets it to zero for free or bought
 * hats, or halves it once when half-price hats are on. Cost halves it again at read time during a
 * bonus round. A download event resets the price and tells listeners the data changed.
 */
using UnityEngine;

public class HatItemData{

	private string _description;
	private string _title;
	private int _cost;
	private int _defaultCost;
	private string _id;
	private string _iosProductIdentifier;
	private int _localID;

	private bool _halfPriceAdjustment;


	public string Title{

		get{
			return _title;
		}
	}

	public string Description{
	
		get{
			return _description;
		}
	}

	public int Cost{
	
		get{
			// This halving is applied on every read, not stored: with half price and a bonus
			// round, 3000 becomes 1500 stored and 750 shown.
			if((bool)Data.GetSaveDataForKey("BonusRound", false)){
				
				return _cost/2;
	
			}else{
			
				return _cost;
			
			}
		}
	}

	public string ID{
	
		get{
			return _id;
		}
	}
	
	public int LocalID{
		
		get{
			return _localID;
		}
	}
	
	public class EVENT{
		public const string HAT_DATA_UPDATED = "Hat Item Data Updated";
	}
	
	public HatItemData(string id, string title, int defaultCost, string description, string iosProductIdentifier, int localID){

		EventManager.AddListener("Hat Data Downloaded", HandleHatDataDownloaded);
		_iosProductIdentifier = iosProductIdentifier;
		_title = title;
		_description = description;
		_id = id;
		_defaultCost = defaultCost;
		_cost = OnlineHatData.Instance.GetPrice(_id, defaultCost);
		_localID = localID;

		UpdateCostForDiscount ();
	}


	void HandleHatDataDownloaded (){
		// The cost starts again from the downloaded or default price, so the discount applies to it.
		_cost = OnlineHatData.Instance.GetPrice(_id, _defaultCost);
		// Clearing the flag lets the fresh price be halved again.
		_halfPriceAdjustment = false;
		UpdateCostForDiscount ();

		EventManager.DispatchEvent (EVENT.HAT_DATA_UPDATED);

	}

	public void HandlePurchaseComplete(GameEventInfo e){

		UpdateCostForDiscount ();
	}

	/// <summary>
	/// Free or already-bought hats cost zero; otherwise the half-price flag halves the cost at most
	/// once for each price set.
	/// </summary>
	public void UpdateCostForDiscount(){
	

		if((bool)Data.GetSaveDataForKey("freeHats", false) || (bool)Data.GetSaveDataForKey(_iosProductIdentifier+"_purchased", false)){
		
			Debug.Log ("Setting Cost To Zero");

			_cost = 0;

		}else if((bool)Data.GetSaveDataForKey("halfPriceHats", false) && !_halfPriceAdjustment){

			Debug.Log ("Setting cost to half price");
			_halfPriceAdjustment = true;
			_cost /= 2;

		}
	}
}

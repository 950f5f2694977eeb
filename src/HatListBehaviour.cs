/*
 * Builds the equip screen's hat list. SetItemData creates one data object per hat, each with its
 * id, title, default cost, description, store product id and local id, then sorts them by current
 * cost so free and cheap hats come first.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


public class HatListBehaviour : MonoBehaviour {
	
	public GameObject blankItemPrefab;
	public GameObject HatItemPrefab;
	
	/// <summary>
	/// SetItemData replaces this list on each call rather than appending to it.
	/// </summary>
	private List<HatItemData> hatData;
	
	private int _upperCount = 2;
	private int _lowerCount = 4;
	private int _recommendedHat;
	
	void Awake()
	{
		EventManager.AddListener("Equip Screen Presented", HandleEquipScreenPresented);
	}
	
	void Update () {
		
	}
	
	private void HandleEquipScreenPresented()
	{
		
	}
	
	private void ResetListPosition()
	{
		
	}

	private void InitaliseList()
	{
		
	}
	
	private void AddBlanks(int count)
	{
		
	}
	
	private void SetItemData()
	{
		hatData = new List<HatItemData>();
		// Each constructor looks up the online price and applies any saved discount, so Cost is
		// already final when the list is sorted.
		hatData.Add(new HatItemData("normal", "paulies cap", 0, "Look great, does nothing", "NONE", 11));
		hatData.Add(new HatItemData("deathcap", "anti deathray cap", 3000, "disable bombs for the job", "SSBJ01IAP10", 1));
		hatData.Add(new HatItemData("bulletproof", "bulletproof beanie", 3000, "an extra heart for the job", "SSBJ01IAP11", 2));
		hatData.Add(new HatItemData("crown", "the kings crown", 10000, "the loot comes to you", "SSBJ01IAP12", 3));
		hatData.Add(new HatItemData("fedora", "the dons fedora", 5000, "dont lose loot if you lose a wager", "SSBJ01IAP13", 5));
		hatData.Add(new HatItemData("irish", "the luck of the irish", 20000, "all loot muliplied by five", "SSBJ01IAP14", 6));
		hatData.Add(new HatItemData("poker", "poker cap", 10000, "gamble to increase your takings up to 5x", "SSBJ01IAP15", 7));
		hatData.Add(new HatItemData("safety", "safety cap", 10000, "restore a heart every 250 loot collected", "SSBJ01IAP17", 8));
		hatData.Add(new HatItemData("tophat", "top hat", 5000, "double your collected loot", "SSBJ01IAP16", 9));
		hatData.Add(new HatItemData("viking", "vikings helm", 8000, "disable traps for a long time", "SSBJ01IAP18", 4));
		hatData.Add(new HatItemData("xray", "xray goggles", 4000, "disable traps for a short time", "SSBJ01IAP19", 10));

		// OrderBy is a stable sort, so hats with equal cost, such as the three at a default of
		// 10000, keep the order they were added in.
		hatData = hatData.OrderBy(h => h.Cost).ToList();
	}
}

/*
 * Keeps the coin count for the scene's single inventory, loaded from save data in Awake and
 * exposed through static members. Each change is clamped at zero, saved, and announced with the
 * delta as the message.
 */
using UnityEngine;

public class Inventory : MonoBehaviour {

	private int m_coins;

	#region MonoBehaviour

	private void OnEnable(){

	}

	private void Awake() {

		Inventory.Instance = this;

		InitaliseInventory();
	}
	#endregion
	#region Implementation
	
	private void InitaliseInventory() {

		m_coins = (int)Data.GetSaveDataForKey("coins", 0);
		
		EventManager.DispatchEvent(EVENT.INVENTORY_INITALISED);

		EventManager.DispatchEvent(EVENT.INVENTORY_UPDATED);
	}
	#endregion
	#region Properties

	private static Inventory Instance { get; set; }

	
	/// <summary>
	/// Returns null until an Inventory has woken, so callers can tell a missing inventory from zero
	/// coins.
	/// </summary>
	public static int? Coins {
		get {

			if ( Inventory.Instance == null ) {
				return null;
			} else {
				return Inventory.Instance.m_coins;
			}
		}
	}
	#endregion
	#region Public API
	
	public static void UpdateCoins(int a_delta) {

		Inventory.Instance.m_coins += a_delta;
		
		// A spend larger than the balance clamps: 50 coins with a delta of -80 stores 0, while the
		// event still carries -80.
		if ( Inventory.Instance.m_coins < 0 ) {
			Inventory.Instance.m_coins = 0;
		}

		Data.AddSaveData("coins", Inventory.Instance.m_coins);
		
		EventManager.DispatchEvent(EVENT.INVENTORY_UPDATED, new GameEventInfo(a_delta.ToString()));
	}
	#endregion


	public class EVENT
	{
		public const string INVENTORY_INITALISED = "Inventory Initialised";
		public const string INVENTORY_UPDATED = "Inventory Updated";
	}
}

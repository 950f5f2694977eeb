using UnityEngine;

/// <summary>
/// Holds the hat the player wears; the hat screens of this version are empty, so it is always the
/// default hat.
/// </summary>
public class HatManager : MonoBehaviour
{
	public class EVENT
	{
		public const string HAT_CHANGED = "HatChanged_HatManager";
	}

	private static HatManager instance;
	public static HatManager Instance
	{
		get { return instance; }
	}

	private HatItemData currentHat;
	public HatItemData CurrentHat
	{
		get { return currentHat; }
	}

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// The first entry of HatListBehaviour's catalogue.
		currentHat = new HatItemData("normal", "paulies cap", 0, "Look great, does nothing", "NONE", 11);
		EventManager.DispatchEvent(EVENT.HAT_CHANGED);
	}
}

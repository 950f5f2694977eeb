/*
 * An equip screen holding references to buttons, anchors, panels and a gem display. It overrides
 * every GameScreen hook with an empty body, so presenting neither activates the object nor
 * dispatches "Present Screen".
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipScreen : GameScreen {

	public Button backButton;
	public Button goButton;
	public Button shopButton;
	public Button hatSelectionScreenButton;
	public Button betSelectionScreenButton;
	public GameObject upperLeftAnchor;
	public GameObject lowerLeftAnchor;
	public GameObject upperRightAnchor;
	public GameObject lowerRightAnchor;
	public GameObject hatPanel;
	public GameObject betPanel;
	public GameObject screenBlack;
	public GameObject gem;
	public Text gemAmount;

	private int costIfPurchased;
	private string _currentHatTile;

	/// <summary>
	/// Event names other code can use instead of repeating the strings.
	/// </summary>
	public class EVENT
	{
		public const string HAT_PURCHASED = "Hat Purchased";
		public const string EQUIP_SCREEN_PRESENTED = "Equip Screen Presented";
	}

	protected override void Awake()
	{
	}

	public override void PresentScreen()
	{
		
	}
	
	public override void DismissScreen()
	{
		
	}

	protected override void ModalPresented ()
	{
	}
	
	protected override void ModalDismissed ()
	{
	}
}

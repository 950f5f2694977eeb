/*
 * A bet-selection screen that, besides the shared GameScreen present and dismiss behaviour, turns
 * a list of extra scene objects on when presented and off when dismissed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BetSelectionScreen : GameScreen {

	public Button setBetButton;
	public Button increaseBetButton;
	public Button decreaseBetButton;
	public Text wagerText;
	public Text betText;
	public Text currentLootText;
	/// <summary>
	/// Objects toggled as a group alongside the screen; an empty array leaves only the base
	/// behaviour.
	/// </summary>
	public GameObject[] elements;

	protected override void Awake () {
		base.Awake ();
	}

	// Use this for initialization
	void Start () {

	}

	public override void PresentScreen()
	{
		base.PresentScreen();
		// Runs after the base call has activated this object and dispatched "Present Screen".
		DisplayElements();
	}

	public override void DismissScreen()
	{
		base.DismissScreen();
		HideElements();
	}

	protected override void ModalPresented ()
	{
		base.ModalPresented ();
	}
	
	protected override void ModalDismissed ()
	{
		base.ModalDismissed ();
	}

	private void DisplayElements()
	{
		foreach(GameObject go in elements)
		{
			go.SetActive(true);
		}
	}

	private void HideElements()
	{
		foreach(GameObject go in elements)
		{
			go.SetActive(false);
		}
	}
}

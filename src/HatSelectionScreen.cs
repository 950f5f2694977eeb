/*
 * A hat-selection screen that does nothing on present, deactivates through the base on dismiss and
 * has empty display helpers.
 */
using UnityEngine;

public class HatSelectionScreen : GameScreen {

	protected override void Awake () {
		base.Awake ();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// No base call, so the object is not activated and "Present Screen" is not dispatched.
	/// </summary>
	public override void PresentScreen()
	{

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

	}

	private void HideElements()
	{

	}
}

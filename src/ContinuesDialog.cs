/*
 * Fills six store buttons from product ids and buys the matching coin pack when one is clicked.
 * The text after the first underscore in an id is both the label and the number of coins granted.
 * Prices come from StoreManager product data. Ids containing "DEBUG" show a marked label and no
 * price. A successful purchase adds the coins and closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinuesDialog : MonoBehaviour
{
	[System.Serializable]
	public class ButtonInfo
	{
		public Button Button;
		public Text DescriptionText;
		public Text PriceText;
		public string ProductId;
	}
	
	[SerializeField]
	private ButtonInfo m_buttonOneInfo;
	
	[SerializeField]
	private ButtonInfo m_buttonTwoInfo;
	
	[SerializeField]
	private ButtonInfo m_buttonThreeInfo;
	
	[SerializeField]
	private ButtonInfo m_buttonFourInfo;
	
	[SerializeField]
	private ButtonInfo m_buttonFiveInfo;
	
	[SerializeField]
	private ButtonInfo m_buttonSixInfo;
	
	[SerializeField]
	private Button m_buttonOne;
	
	[SerializeField]
	private Button m_buttonTwo;
	
	[SerializeField]
	private Button m_buttonThree;
	
	[SerializeField]
	private Button m_buttonFour;
	
	[SerializeField]
	private Button m_buttonFive;
	
	[SerializeField]
	private Button m_buttonSix;
	
	private void Start()
	{		
		StoreManager.RequestProductData();
		
		SetButtonInfo(m_buttonOneInfo);
		SetButtonInfo(m_buttonTwoInfo);
		SetButtonInfo(m_buttonThreeInfo);
		SetButtonInfo(m_buttonFourInfo);
		SetButtonInfo(m_buttonFiveInfo);
		SetButtonInfo(m_buttonSixInfo);
		
		SetButtonListeners();
	}
	
	private void SetButtonInfo(ButtonInfo a_buttonInfo)
	{
		// An id such as "DEBUG_100" shows "*DEBUG* 100 Coins" with an empty price.
		if(a_buttonInfo.ProductId.Contains("DEBUG"))
		{			
			string[] split = a_buttonInfo.ProductId.Split(new char[]{'_'});
			
			a_buttonInfo.DescriptionText.text = string.Format("*DEBUG* {0} Coins", split[1]);
			a_buttonInfo.PriceText.text = string.Empty;
			
			return;
		}
		
		string[] splitIds = a_buttonInfo.ProductId.Split(new char[]{'_'});
		
		// For an id like "pack_500" the description becomes "500". An id without an underscore
		// fails at split[1].
		a_buttonInfo.DescriptionText.text = splitIds[1];
		
		IAPProduct product = StoreManager.GetProductData(a_buttonInfo.ProductId);
		// Shows "Not Available" whenever GetProductData returns null for the id.
		if(product != null)
		{			
			a_buttonInfo.PriceText.text = product.currencySymbol + product.price;
		}
		else
		{
			a_buttonInfo.PriceText.text = "Not Available";
		}
	}
	
	private void SetButtonListeners()
	{
		// The listeners go on the separate m_button fields, not on the Button inside each
		// ButtonInfo.
		m_buttonOne.onClick.AddListener(HandleButtonOneClick);
		m_buttonTwo.onClick.AddListener(HandleButtonTwoClick);
		m_buttonThree.onClick.AddListener(HandleButtonThreeClick);
		m_buttonFour.onClick.AddListener(HandleButtonFourClick);
		m_buttonFive.onClick.AddListener(HandleButtonFiveClick);
		m_buttonSix.onClick.AddListener(HandleButtonSixClick);
	}
	
	private void HandleButtonOneClick()
	{
		StoreManager.Purchase(m_buttonOneInfo.ProductId, HandlePurchaseComplete);
	}
	
	private void HandleButtonTwoClick()
	{
		
		StoreManager.Purchase(m_buttonTwoInfo.ProductId, HandlePurchaseComplete);
	}
	
	private void HandleButtonThreeClick()
	{
		
		StoreManager.Purchase(m_buttonThreeInfo.ProductId, HandlePurchaseComplete);
	}

	private void HandleButtonFourClick()
	{
		
		StoreManager.Purchase(m_buttonFourInfo.ProductId, HandlePurchaseComplete);
	}
	
	private void HandleButtonFiveClick()
	{
		
		StoreManager.Purchase(m_buttonFiveInfo.ProductId, HandlePurchaseComplete);
	}
	
	private void HandleButtonSixClick()
	{
		
		StoreManager.Purchase(m_buttonSixInfo.ProductId, HandlePurchaseComplete);
	}
	
	private void HandlePurchaseComplete(bool a_success, string a_productId)
	{
		// Only a success grants coins and closes the dialog. A failed purchase leaves both
		// unchanged.
		if(a_success)
		{
			Debug.Log("Product ID: " + a_productId);
			string[] split = a_productId.Split(new char[]{'_'});
			// The coin grant is parsed from the id, so "pack_500" adds 500. A non-numeric second
			// part throws.
			Inventory.UpdateCoins(int.Parse(split[1]));
			ScreenManager.DismissCurrentModal();
		}
		else
		{
		}
	}

}

/*
 * Keeps a single in-app-purchase store alive across scenes and gives static access to it. Awake
 * keeps the first instance and destroys any later copy, then initialises billing with the Android
 * key. When billing is reported supported, product data is requested and the returned list is
 * stored. Purchase and product lookups go through that list, which stays null until the data
 * arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class StoreManager : MonoBehaviour 
{
	[SerializeField]
	private string m_androidPublicKey;
	[SerializeField]
	private string[] m_iosProductIds;
	[SerializeField]
	private string[] m_androidProductIds;
	
	private List<IAPProduct> m_products;
	
	private static StoreManager Instance
	{
		get;
		set;
	}
	
	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
			// A copy returns before subscribing, so the handlers are registered once.
			return;
		}
		
		GoogleIABManager.billingSupportedEvent += delegate()
		{
			Internal_RequestProductData();
		};
		
		GoogleIABManager.billingNotSupportedEvent += delegate (string a_s) 
		{
			Debug.LogError("Billing not supported: " + a_s);
			return;
		};
		
		IAP.init(m_androidPublicKey);		
	}
	
	private void Start()
	{

	}
	
	private void Internal_RequestProductData()
	{
		IAP.requestProductData(m_iosProductIds, m_androidProductIds, ProductDataRetrived);
	}
	
	private void Internal_Purchase(string a_productId, Action<bool, string> a_completionAction)
	{
		IAP.purchaseConsumableProduct(a_productId, a_completionAction);	
	}
	
	/// <summary>
	/// Requires a stored list; returns the first product with a matching id, or the type's default
	/// when none matches.
	/// </summary>
	private IAPProduct Internal_GetProductData(string a_productId)
	{
		return m_products.FirstOrDefault(a_product => a_product.productId == a_productId);
	}
	
	private void ProductDataRetrived(List<IAPProduct> a_products)
	{
		m_products = a_products;
	}
	
	public static bool IsProductDataAvailable
	{
		get
		{
			// Only true after the product-data callback has stored a list.
			return Instance.m_products != null;
		}
	}
	
	public static IAPProduct GetProductData(string a_productId)
	{
		return Instance.Internal_GetProductData(a_productId);
	}
	
	public static void RequestProductData()
	{
		Instance.Internal_RequestProductData();
	}
	
	public static void Purchase(string a_productId, Action<bool, string> a_completionAction)
	{
		if (Instance.m_products == null)
		{
			Debug.Log("There are no products...");
			// Without product data the caller is told at once that the purchase failed, with its
			// product id.
			a_completionAction(false, a_productId);
		}
		else
		{
			Debug.Log("Calling internal purchase...");
			Instance.Internal_Purchase(a_productId, a_completionAction);
		}
	}
}

/*
 * Persistent component that configures IAPManager from inspector lists and turns its events into
 * rewards. It subscribes while enabled and starts initialization in Start. It exposes purchase and
 * detail calls by product id or by index into the Android SKU list. A successful purchase and each
 * restored product both end in AwardIAP.
 */
using System.Collections.Generic;
using IAP;
using UnityEngine;

public class IAPController : MonoBehaviour
{
	[SerializeField]
	private string androidSecretKey;

	[SerializeField]
	private List<string> androidSKU;

	[SerializeField]
	private List<string> iosProductID;

	private static IAPController _controller;

	public static IAPController SharedInstance
	{
		get
		{
			return _controller;
		}
	}

	public bool IsIAPInitialized
	{
		get
		{
			return IAPManager.SharedInstance.IsInAppInitialized();
		}
	}

	private void Awake()
	{
		if (_controller == null)
		{
			_controller = this;
			Object.DontDestroyOnLoad(base.gameObject);
		}
		else
		{
			Object.DestroyImmediate(base.gameObject);
		}
	}

	private void OnEnable()
	{
		// OnEnable runs before Start, so these handlers are attached before InitIAP raises its
		// events.
		IAPManager.SharedInstance.OnIAPInitializedEvent += OnIAPInitSuccess;
		IAPManager.SharedInstance.OnAndroidInventoryLoadedEvent += OnAndroidInventoryLoadedSuccess;
		IAPManager.SharedInstance.OnProductPurchasedEvent += OnProductPurchased;
	}

	private void Start()
	{
		IAPManager.SharedInstance.InitIAP(iosProductID, androidSKU, androidSecretKey);
	}

	private void OnDisable()
	{
		IAPManager.SharedInstance.OnIAPInitializedEvent -= OnIAPInitSuccess;
		IAPManager.SharedInstance.OnAndroidInventoryLoadedEvent -= OnAndroidInventoryLoadedSuccess;
		IAPManager.SharedInstance.OnProductPurchasedEvent -= OnProductPurchased;
	}

	public List<string> GetAllProductIDs()
	{
		return androidSKU;
	}

	/// <summary>
	/// The index counts into the Android SKU list only, so index 0 is its first entry; an
	/// out-of-range index throws.
	/// </summary>
	public string GetProductID(int index)
	{
		return androidSKU[index];
	}

	public IAPProduct GetProductDetails(int index)
	{
		return GetProductDetails(GetProductID(index));
	}

	public IAPProduct GetProductDetails(string productID)
	{
		return IAPManager.SharedInstance.GetProductDetails(productID);
	}

	public void PurchaseConsumableProduct(int index)
	{
		PurchaseConsumableProduct(GetProductID(index));
	}

	public void PurchaseConsumableProduct(string productID)
	{
		IAPManager.SharedInstance.PurchaseConsumableItem(productID);
	}

	public void PurchaseNonConsumableProduct(int index)
	{
		PurchaseNonConsumableProduct(GetProductID(index));
	}

	public void PurchaseNonConsumableProduct(string productID)
	{
		IAPManager.SharedInstance.PurchaseNonConsumableItem(productID);
	}

	public void RestorePurchases()
	{
		IAPManager.SharedInstance.RestoreNonConsumableItems();
	}

	private void OnIAPInitSuccess()
	{
		Debug.Log("In App Purchase Manger Initialized!!!");
	}

	private void OnAndroidInventoryLoadedSuccess(string productID)
	{
		AwardIAP(productID);
	}

	private void OnProductPurchased(string productID, bool result, string errorMessage, bool isConsumable)
	{
		if (result)
		{
			AwardIAP(productID);
		}
		else
		{
			Debug.Log("InApp Purchase Failed. Reason = " + errorMessage);
		}
	}

	private void AwardIAP(string purchasedProduct)
	{
		Debug.Log("Award user against purchased item.");
		List<string> allProductIDs = GetAllProductIDs();
		// Only the first SKU is matched, so any other product is logged but awards nothing.
		if (purchasedProduct.Equals(allProductIDs[0]))
		{
			AdsManager.Instance.RemoveAds();
		}
	}
}

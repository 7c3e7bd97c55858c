/*
 * A lazily created plain singleton, not a Unity component, that wraps BillingService for
 * purchases. InitIAP registers the Android SKUs, connects with the secret, raises the initialized
 * event and replays owned products. Purchase calls branch by platform, and results reach listeners
 * only through the three public delegate fields. In the editor on other platforms, each purchase
 * is reported as a success without a store.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IAP
{
	public class IAPManager
	{
		public Action OnIAPInitializedEvent;

		public Action<string, bool, string, bool> OnProductPurchasedEvent;

		public Action<string> OnAndroidInventoryLoadedEvent;

		private bool m_isInit;

		private List<string> pendingConsumables;

		private static IAPManager _instance;

		public static IAPManager SharedInstance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new IAPManager();
				}
				return _instance;
			}
		}

		private IAPManager()
		{
			m_isInit = false;
		}

		public void InitIAP(List<string> iOSProductIDs, List<string> androidSKUs, string androidIAPSecret)
		{
			if (m_isInit)
			{
				Debug.Log("IAP already initialized...");
			}
			// A missing or empty SKU list or secret stops initialization early, before
			// pendingConsumables is created and without raising any event.
			if (androidSKUs == null || androidSKUs.Count == 0 || androidIAPSecret == null || androidIAPSecret.Equals(string.Empty))
			{
				Debug.Log("Android Product Identifiers or Secret key couldn't be found.");
				return;
			}
			pendingConsumables = new List<string>();
			for (int i = 0; i < androidSKUs.Count; i++)
			{
				BillingService.SharedInstance.Register(androidSKUs[i]);
			}
			// Only a successful connect marks the manager ready; otherwise IsInAppInitialized
			// stays false.
			if (BillingService.SharedInstance.Connect(androidIAPSecret))
			{
				m_isInit = true;
				if (OnIAPInitializedEvent != null)
				{
					OnIAPInitializedEvent();
				}
				// Owned products are announced right after connecting, so listeners receive them
				// through OnAndroidInventoryLoadedEvent at startup.
				RestoreNonConsumableItems();
			}
		}

		public bool IsInAppInitialized()
		{
			return m_isInit;
		}

		public void PurchaseConsumableItem(string productID)
		{
			switch (Application.platform)
			{
			case RuntimePlatform.Android:
				// The id is queued before Purchase, so Purchase can tell a consumable by whether
				// Remove finds it.
				pendingConsumables.Add(productID);
				Purchase(productID, isConsumable: true);
				return;
			case RuntimePlatform.IPhonePlayer:
				return;
			}
			// Other platforms fall through to here. The editor reports a success with an empty
			// error and the consumable flag set.
			if (Application.isEditor && OnProductPurchasedEvent != null)
			{
				OnProductPurchasedEvent(productID, arg2: true, string.Empty, arg4: true);
			}
		}

		public void PurchaseNonConsumableItem(string productID)
		{
			switch (Application.platform)
			{
			case RuntimePlatform.Android:
				Purchase(productID, isConsumable: false);
				break;
			case RuntimePlatform.IPhonePlayer:
				return;
			default:
				if (Application.isEditor && OnProductPurchasedEvent != null)
				{
					OnProductPurchasedEvent(productID, arg2: true, string.Empty, arg4: false);
				}
				break;
			}
		}

		/// <summary>
		/// A bought consumable waiting in pendingConsumables is consumed and taken off the list.
		/// </summary>
		private void Purchase(string productID, bool isConsumable)
		{
			string errorMessage;
			bool result = BillingService.SharedInstance.Buy(productID, out errorMessage);
			// Consume runs only when Buy succeeded and the id was pending; after a failed buy the
			// id stays in the list.
			if (result && pendingConsumables.Remove(productID))
			{
				BillingService.SharedInstance.Consume(productID);
			}
			// Listeners get the outcome and Buy's error text whether or not the buy succeeded.
			if (OnProductPurchasedEvent != null)
			{
				OnProductPurchasedEvent(productID, result, errorMessage, isConsumable);
			}
		}

		/// <summary>
		/// The store gives the product's id; an id it does not hold gives an empty product.
		/// </summary>
		public IAPProduct GetProductDetails(string productID)
		{
			IAPProduct result = new IAPProduct();
			if (BillingService.SharedInstance.Holds(productID))
			{
				result.productId = productID;
			}
			return result;
		}

		public void RestoreNonConsumableItems()
		{
			// Each owned id is passed to the inventory event in turn; with no listener the loop
			// does nothing.
			foreach (string productID in BillingService.SharedInstance.Owned())
			{
				if (OnAndroidInventoryLoadedEvent != null)
				{
					OnAndroidInventoryLoadedEvent(productID);
				}
			}
		}
	}
}

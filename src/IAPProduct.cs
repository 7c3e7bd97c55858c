/*
 * Serializable record of one store product's details; IAPManager's GetProductDetails fills only
 * productId.
 */
using System;

[Serializable]
public class IAPProduct
{
	public string productId;

	public string title;

	public string description;

	public float price;

	public string localizedPrice;

	public string currencyCode;

	public bool isConsumable;
}

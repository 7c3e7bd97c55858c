// Stand-in for the phone's billing service: it is not rebuilt. It keeps the products registered
// with it, connects when given the secret and answers every purchase unpaid; only a test's own
// call sets takesPayment, and then a bought product is owned until it is consumed.
using System.Collections.Generic;

public class BillingService
{
	public static BillingService SharedInstance { get; set; } = new BillingService();

	public bool takesPayment;

	private List<string> products = new List<string>();

	private List<string> owned = new List<string>();

	public void Register(string sku)
	{
		products.Add(sku);
	}

	public bool Connect(string secret)
	{
		return !string.IsNullOrEmpty(secret);
	}

	public bool Holds(string sku)
	{
		return products.Contains(sku);
	}

	public bool Buy(string sku, out string errorMessage)
	{
		errorMessage = !Holds(sku) ? "Unknown product " + sku : takesPayment ? string.Empty : "Payment declined";
		if (errorMessage.Length == 0)
		{
			owned.Add(sku);
		}
		return errorMessage.Length == 0;
	}

	public void Consume(string sku)
	{
		owned.Remove(sku);
	}

	public List<string> Owned()
	{
		return new List<string>(owned);
	}
}

// Stand-in for the platform app store: answers every purchase unpaid unless a test makes it pay; prices come from its own catalogue.
using System;
using System.Collections.Generic;

public static class AppStore
{
	const string DEFAULT_PRICE = "$0.99";
	static readonly Dictionary<string, string> sPrices = new Dictionary<string, string>
	{
		{ "starterpack", "$2.99" },
		{ "diamondpack1", "$1.99" },
		{ "diamondpack2", "$4.99" },
		{ "diamondpack3", "$9.99" },
		{ "diamondpack4", "$19.99" },
		{ "diamondpack5", "$49.99" },
		{ "statmod1", "$2.99" },
		{ "statmod2", "$4.99" },
		{ "statmod3", "$9.99" },
	};
	static bool sPays;

	// Answers at once: paid only after SetPaysForTest(true).
	public static void Purchase(string productId, Action<bool> onResult)
	{
		onResult(sPays);
	}

	public static void SetPaysForTest(bool pays)
	{
		sPays = pays;
	}

	// Price text of the product; a product not in the catalogue costs DEFAULT_PRICE.
	public static string GetLocalizedPrice(string productId)
	{
		string price;
		return sPrices.TryGetValue(productId, out price) ? price : DEFAULT_PRICE;
	}
}

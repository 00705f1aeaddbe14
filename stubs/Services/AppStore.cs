// Stand-in for the platform app store: answers every purchase unpaid unless a test makes it pay; prices come from its own catalogue.
using System;
using System.Collections.Generic;

public static class AppStore
{
	static readonly Dictionary<string, string> sPrices = new Dictionary<string, string>
	{
		{ "com.example.digging.starterpack", "$2.99" },
		{ "com.example.digging.diamonds_small", "$1.99" },
		{ "com.example.digging.diamonds_medium", "$9.99" },
		{ "com.example.digging.diamonds_large", "$19.99" },
		{ "com.example.digging.double_damage", "$4.99" },
		{ "com.example.digging.double_money", "$4.99" },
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

	// Price text of a product in the catalogue.
	public static string GetLocalizedPrice(string productId)
	{
		return sPrices[productId];
	}
}

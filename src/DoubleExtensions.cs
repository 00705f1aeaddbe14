using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Short text for big numbers: 1.5K, 2.25M, 3B, 4T, then 1aa, 1ab... or 1.5e+6 while the player has
/// scientific notation on.
/// </summary>
public static class DoubleExtensions
{
	private static List<string> sSuffixes;

	/// <summary>
	/// Builds the suffix table: "", K, M, B, T, aa..zz.
	/// </summary>
	public static void Init()
	{
		sSuffixes = new List<string> { "", "K", "M", "B", "T" };
		for (char a = 'a'; a <= 'z'; a++) {
			for (char b = 'a'; b <= 'z'; b++) {
				sSuffixes.Add(string.Concat(a, b));
			}
		}
	}

	public static string SpecialFormat(this double value)
	{
		if (value < 0) {
			return "-" + (-value).SpecialFormat();
		}
		if (value < 1000d || double.IsInfinity(value) || double.IsNaN(value)) {
			return Math.Floor(value + 1e-9).ToString("0", CultureInfo.InvariantCulture);
		}
		if (Singleton<PlayerDataManager>.exists && Singleton<PlayerDataManager>.Instance.useScientificNotation) {
			return value.ToString("0.##e+0", CultureInfo.InvariantCulture);
		}
		if (sSuffixes == null) {
			Init();
		}
		int tier = (int)Math.Floor(Math.Log10(value) / 3d);
		double mantissa = value / Math.Pow(1000d, tier);
		if (mantissa >= 1000d) {
			tier++;
			mantissa /= 1000d;
		} else if (mantissa < 1d) {
			tier--;
			mantissa *= 1000d;
		}
		if (tier >= sSuffixes.Count) {
			return value.ToString("0.##e+0", CultureInfo.InvariantCulture);
		}
		// Truncated, so 999.999K never shows as 1000K.
		mantissa = Math.Floor(mantissa * 100d + 1e-9) / 100d;
		return mantissa.ToString("0.##", CultureInfo.InvariantCulture) + sSuffixes[tier];
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Helpers
{
	private static System.Random sRandom = new System.Random();

	//-- instances

	/// <summary>
	/// Instantiates prefab under parent and returns its T component.
	/// </summary>
	public static T CreateInstance<T>(this GameObject prefab, Transform parent) where T : Component
	{
		return UnityEngine.Object.Instantiate(prefab, parent).GetComponent<T>();
	}

	/// <summary>
	/// Loads the named Resources prefab, instantiates it under parent and returns its T component.
	/// </summary>
	public static T CreateInstance<T>(string prefabName, Transform parent = null) where T : Component
	{
		return CreateInstance<T>(Resources.Load(prefabName) as GameObject, parent);
	}

	//-- screen, in world units (pixels / TEXTURE_QUALITY)

	public static float ScreenExtentsWidth { get { return (float)Screen.width / Constants.TEXTURE_QUALITY; } }
	public static float ScreenExtentsHeight { get { return (float)Screen.height / Constants.TEXTURE_QUALITY; } }
	public static Rect ScreenExtents { get { return new Rect(0f, 0f, ScreenExtentsWidth, ScreenExtentsHeight); } }
	public static float ScreenCenterX { get { return ScreenExtentsWidth / 2f; } }
	public static float ScreenCenterY { get { return ScreenExtentsHeight / 2f; } }

	//-- lists

	public static void ShuffleFisherYates<T>(List<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--) {
			int j = sRandom.Next(i + 1);
			T tmp = list[i];
			list[i] = list[j];
			list[j] = tmp;
		}
	}

	//-- numbers and text

	/// <summary>
	/// Damage gained by buying numLevels on top of curLevel, from the geometric damage sum.
	/// </summary>
	public static double CalculateDamageIncrease(int numLevels, int curLevel, double baseDamage, double damageMultiplier)
	{
		return baseDamage * (Math.Pow(damageMultiplier, curLevel + numLevels) - Math.Pow(damageMultiplier, curLevel)) / (damageMultiplier - 1);
	}

	/// <summary>
	/// Cost of buying numLevels on top of curLevel: costForLevel summed over those levels.
	/// </summary>
	public static double CostForLevels(Func<int, double> costForLevel, int curLevel, int numLevels)
	{
		double cost = 0;
		for (int i = 1; i <= numLevels; i++) {
			cost += costForLevel(curLevel + i);
		}
		return cost;
	}

	/// <summary>
	/// "h:mm:ss", or "m:ss" under an hour unless alwaysShowHours.
	/// </summary>
	public static string FormatTimeHoursMinutesAndSeconds(int totalSeconds, bool alwaysShowHours)
	{
		totalSeconds = Math.Max(0, totalSeconds);
		int hours = totalSeconds / 3600;
		int minutes = (totalSeconds / 60) % 60;
		int seconds = totalSeconds % 60;
		if (hours > 0 || alwaysShowHours) {
			return string.Format("{0}:{1:00}:{2:00}", hours, minutes, seconds);
		}
		return string.Format("{0}:{1:00}", minutes, seconds);
	}

	public static string GetFormattedDepth(int depthMeters)
	{
		return depthMeters.ToString("#,0", CultureInfo.InvariantCulture) + " m";
	}
}

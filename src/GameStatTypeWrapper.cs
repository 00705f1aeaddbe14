public static class GameStatTypeWrapper
{
	/// <summary>
	/// Shows a stat as its DefGameStatType says: as a time, in the short big-number format, or as a whole number.
	/// </summary>
	public static string FormatValueForDisplay(GameStatType statType, double value)
	{
		DefGameStatType def = Singleton<DefDataManager>.Instance.GetGameStatTypeDef((int)statType);
		if (def.formatAsTime) {
			return Helpers.FormatTimeHoursMinutesAndSeconds((int)value, true);
		}
		if (def.formatAsSpecialFormat) {
			return value.SpecialFormat();
		}
		return System.Math.Floor(value).ToString("0");
	}
}

/// <summary>
/// Defines a game statistic type, with flags for whether it belongs to the current game and how its
/// value is formatted, plus a localized name looked up by defId.
/// </summary>
[System.Serializable]
public class DefGameStatType : DefBase
{
	// exposed ints
	public int defId { get; private set; }

	// exposed bools
	public bool isCurGameStat { get; private set; }
	public bool formatAsTime { get; private set; }
	public bool formatAsSpecialFormat { get; private set; }

	// exposed computeds
	public string name { get { return L.Get(string.Format("GameStat_{0}", defId)); } }
}

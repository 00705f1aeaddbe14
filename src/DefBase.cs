/// <summary>
/// Base of the definitions that DefDataManager fills from the data sheets.
/// </summary>
[System.Serializable]
public abstract class DefBase
{
	/// <summary>
	/// Runs once every sheet is loaded, to derive values from the loaded ones.
	/// </summary>
	public virtual void CacheValues()
	{
	}
}

/// <summary>
/// Account-level record, the first object in the save file.
/// </summary>
[System.Serializable]
public class DataAccount
{
	public int saveFileVersion { get; set; }

	/// <summary>
	/// Nothing reads the new-account and accepted-terms flags, so they are not kept.
	/// </summary>
	public void Init(int gameSaveVersion, bool isNewAccount, bool acceptedTerms)
	{
		saveFileVersion = gameSaveVersion;
	}
}

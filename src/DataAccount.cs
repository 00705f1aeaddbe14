/// <summary>
/// Account-level record, the first object in the save file.
/// </summary>
[System.Serializable]
public class DataAccount
{
	public int saveFileVersion { get; set; }
	public bool isNewAccount { get; private set; }
	public bool acceptedTerms { get; private set; }

	public void Init(int gameSaveVersion, bool isNewAccount, bool acceptedTerms)
	{
		saveFileVersion = gameSaveVersion;
		this.isNewAccount = isNewAccount;
		this.acceptedTerms = acceptedTerms;
	}
}

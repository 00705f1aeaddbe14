/**
* This is the only class that should touch System.IO
**/
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class GameSaveManager
{
    /// <summary>
    /// Static, so it is shared by all instances; ShowOutOfSpaceErrorPopup sets it to true and
    /// nothing in this class sets it back, so every later save only shows the popup.
    /// </summary>
    public static bool SAVES_DISABLED_DUE_TO_NO_DISK_SPACE = false;
    private static bool VERBOSE_LOGGING = false;

    //for I/O
    private string mNormalFileNameAndPath;
    private string mBackupFileNameAndPath;

    //for data
    public DataAccount accountData;
    public GameSave gameSave;

    public GameSaveManager(string fileNameAndPath)
    {
        mNormalFileNameAndPath = fileNameAndPath;
        // The backup path comes from the normal path, so "save.ttd" becomes "save_bak.ttd"; a path
        // without ".ttd" gives a backup path equal to the normal path.
        mBackupFileNameAndPath = fileNameAndPath.Replace(".ttd", "_bak.ttd");
        // If both reads fail, gameSave remains null, so dataExists is false and the caller is left
        // to call CreateNewSaveData.
        if(ReadFile(mNormalFileNameAndPath) == false)
        {
            //no normal save, so try to use the backup data
            if(ReadFile(mBackupFileNameAndPath))
            {
                //Replace bad file with backup
                InternalSave(mNormalFileNameAndPath, true);
            }
        }
    }

    /**
    * Returns false if file doesn't exist or there's some other
    * reason we cannot read it
    **/
    private bool ReadFile(string fileName)
    {
        BinaryFormatter binaryFormatter = null;
        FileStream saveFile = null;
        if(File.Exists(fileName) == true)
        {
            saveFile = File.Open(fileName, FileMode.Open);

            binaryFormatter = new BinaryFormatter();

            try
            {
                // A file holds a DataAccount followed by a GameSave, in the same order as
                // InternalWriteFile serializes them.
                accountData = (DataAccount)binaryFormatter.Deserialize(saveFile);
            }
            catch(System.Exception)
            {
                saveFile.Close();
                return false;
            }

            // Seeking to the current position leaves the stream where the first object ended, so
            // the second Deserialize continues from there.
            saveFile.Seek(saveFile.Position, SeekOrigin.Begin);

            try
            {
                gameSave = (GameSave)binaryFormatter.Deserialize(saveFile);
            }
            catch(System.Exception)
            {
                // Clearing accountData keeps dataExists false when only the first object could be
                // read.
                accountData = null;
                saveFile.Close();
                return false;
            }

            saveFile.Close();
            return true;
        }
        return false;
    }


    public void CreateNewSaveData(int gameSaveVersion)
    {
        accountData = new DataAccount();
        accountData.Init(gameSaveVersion, true, true);
        //guid
        string guid = System.Guid.NewGuid().ToString().Replace("-", string.Empty);
        gameSave = new GameSave();
        gameSave.InitWithDefaults(guid);
    }

    /**
    * accessors
    **/
    public bool dataExists
    {
        get
        {
            return accountData != null && gameSave != null;
        }
    }


    /**
    * persistence
    **/
    public void Save()
    {
        InternalSave(mNormalFileNameAndPath, false);
    }

    private void InternalSave(string fileName, bool isBackupFile = false)
    {
        if(SAVES_DISABLED_DUE_TO_NO_DISK_SPACE == true)
        {
            ShowOutOfSpaceErrorPopup();
            return;
        }

        // A normal save writes the backup first, and the normal file is written only if that
        // succeeds.
        if(isBackupFile == false)
        {
            if(InternalWriteFile(mBackupFileNameAndPath) == false)
            {
                return;
            }
        }
      

        if(InternalWriteFile(mNormalFileNameAndPath) == false)
        {
            return;
        }
    }

    private bool InternalWriteFile(string fileName)
    {
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        FileStream saveFile = null;

        try
        {
            // File.Create truncates any existing file, and any exception here or during
            // serialization is treated as running out of disk space.
            saveFile = File.Create(fileName);
        }
        catch(System.Exception)
        {
            ShowOutOfSpaceErrorPopup();
            return false;
        }

        try
        {
            binaryFormatter.Serialize(saveFile, accountData);
        }
        catch(System.Exception)
        {
            ShowOutOfSpaceErrorPopup();
            saveFile.Close();
            return false;
        }

        try
        {
            binaryFormatter.Serialize(saveFile, gameSave);
        }
        catch(System.Exception)
        {
            ShowOutOfSpaceErrorPopup();
            saveFile.Close();
            return false;
        }

        saveFile.Close();

        return true;
    }

    private void ShowOutOfSpaceErrorPopup()
    {
        SAVES_DISABLED_DUE_TO_NO_DISK_SPACE = true;
        ErrorHandler.ShowErrorMessageBox(L.Get("ReleaseBuildErrorMessageLowMemory"));
    }
}

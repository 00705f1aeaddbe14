/*
 * Tests saving and loading the player data: a quit writes the main file and a backup, a missing or
 * damaged main file is restored from the backup, a version-1 save is upgraded and its lists
 * padded, and a failed write shows the low-memory message. Restart resets the engine and then
 * makes PlayerDataManager exist again, which is when the save folder is read. Saves are made by
 * Application.Quit or by Engine.Pause(true).
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
	static string MainFile { get { return Path.Combine(Application.persistentDataPath, "game.ttd"); } }
	static string BackupFile { get { return Path.Combine(Application.persistentDataPath, "game_bak.ttd"); } }

	/// <summary>The next start: a fresh engine whose PlayerDataManager loads the save folder.</summary>
	static void Restart()
	{
		Engine.Reset();
		// Creating the manager loads whatever the save folder holds.
		Singleton<PlayerDataManager>.EnsureExists(null);
	}

	[Fact]
	public void QuitWritesBothFilesAndTheNextStartReadsEveryValueBack()
	{
		StartGame();
		Data.AddMoney(1000);
		Data.AddDiamonds(7);
		Data.SetFlag(FlagType.LIKED_ON_FACEBOOK);
		Data.LevelUpDigger(Singleton<DefDataManager>.Instance.GetDiggerDef(0), 3);
		double money = Data.curMoney;
		string guid = Data.gameSave.guid;
		// Quit saves, writing both files.
		Application.Quit();
		Assert.True(File.Exists(MainFile));
		Assert.True(File.Exists(BackupFile));

		Restart();

		Assert.Equal(guid, Data.gameSave.guid);
		Assert.Equal(money, Data.curMoney);
		Assert.Equal(7, Data.curDiamonds);
		Assert.True(Data.FlagIsSet(FlagType.LIKED_ON_FACEBOOK));
		Assert.Equal(3, Data.GetDiggerData(0).level);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AMissingOrDamagedMainFileIsReplacedFromTheBackup(bool damaged)
	{
		// Only the data manager is created, without any scene.
		Singleton<PlayerDataManager>.EnsureExists(null);
		Data.AddMoney(50);
		// Pausing saves, so both files now hold the 50.
		Engine.Pause(true);
		if (damaged) {
			// Four bytes are not a readable save, so loading has to fall back to the backup.
			File.WriteAllBytes(MainFile, new byte[] { 0, 1, 2, 3 });
		}
		else {
			File.Delete(MainFile);
		}

		Restart();

		Assert.Equal(50, Data.curMoney);
		// The main file is rewritten as a byte-for-byte copy of the backup.
		Assert.Equal(File.ReadAllBytes(BackupFile), File.ReadAllBytes(MainFile));
	}

	/// <summary>
	/// A version-1 save with short lists; a new ad reward starts claimable only when the last saved
	/// one is, and only the first of them.
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AVersion1SaveIsUpdatedAndItsListsPadded(bool lastRewardClaimable)
	{
		DefDataManager defs = Singleton<DefDataManager>.Instance;
		GameSaveManager old = new GameSaveManager(MainFile);
		// A save created at version 1 and then shortened imitates an older file: tutorialsViewed
		// goes from 18 entries to 5, flags from 13 to 4, and the store and ad-reward lists keep
		// only their first item.
		old.CreateNewSaveData(1);
		old.gameSave.tutorialsViewed.RemoveRange(5, 13);
		// The viewed mark at index 0 must survive the upgrade; it reads back as LEVEL_UP_DIGGER.
		old.gameSave.tutorialsViewed[0] = true;
		old.gameSave.flags.RemoveRange(4, 9);
		old.gameSave.cashStoreItemData.RemoveRange(1, defs.GetCashStoreItemDefs().Count - 1);
		old.gameSave.adRewardData.RemoveRange(1, defs.GetAdRewardDefs().Count - 1);
		old.gameSave.adRewardData[0].availableToClaim = lastRewardClaimable;
		old.Save();

		// Creating the manager loads the old file and upgrades it to version 2.
		Singleton<PlayerDataManager>.EnsureExists(null);

		Assert.Equal(2, Data.accountData.saveFileVersion);
		Assert.Equal(18, Data.gameSave.tutorialsViewed.Count);
		Assert.True(Data.TutorialHasBeenViewed(TutorialType.LEVEL_UP_DIGGER));
		Assert.Equal(13, Data.gameSave.flags.Count);
		Assert.Equal(defs.GetCashStoreItemDefs().Count, Data.gameSave.cashStoreItemData.Count);
		// A padded entry carries its own def id, so entry 2 has id 2.
		Assert.Equal(2, Data.GetCashStoreItemData(2).defId);
		Assert.Equal(defs.GetAdRewardDefs().Count, Data.gameSave.adRewardData.Count);
		// The first added reward copies the saved one's claimable state, and the one after it is
		// not claimable.
		Assert.Equal(lastRewardClaimable, Data.GetAdRewardData(1).availableToClaim);
		Assert.False(Data.GetAdRewardData(2).availableToClaim);
	}

	[Fact]
	public void AFailedWriteShowsTheLowMemoryMessageAndStopsFurtherSaves()
	{
		Singleton<PlayerDataManager>.EnsureExists(null);
		// A folder where the backup file goes: creating the file fails, even for root.
		Directory.CreateDirectory(BackupFile);

		// The attempted save fails on the backup and shows the message.
		Engine.Pause(true);

		ErrorMessageBox box = Object.FindObjectOfType<ErrorMessageBox>();
		Assert.NotNull(box);
		Assert.Equal(L.Get("ReleaseBuildErrorMessageLowMemory"), box.errorLabel.text);
		Assert.StartsWith("The game could not be saved", box.errorLabel.text);
		// The main file is not written either.
		Assert.False(File.Exists(MainFile));

		Directory.Delete(BackupFile);
		// Even with the folder gone, this pause writes no file, since saving stays off after the
		// failure.
		Engine.Pause(true);

		Assert.False(File.Exists(BackupFile));
		Assert.False(File.Exists(MainFile));
	}
}

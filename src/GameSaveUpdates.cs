/*
 * Brings a loaded game save up to the current format. Update first pads the save's lists so they
 * cover every tutorial, flag, cash store item and ad reward known now. It then raises the save
 * version one step at a time, calling through reflection the public static methods named UpdateTo
 * plus the target number. Finally it records the new version on the account data. The padding runs
 * on every call, whether or not the version changes.
 */
#define ENABLE_SESSION_LOG

public static class GameSaveUpdates {
	public static void Update(DataAccount accountData, GameSave gameSave, int updateToVersionNumber) {
		// add new data types BEFORE all update version numbers are processed
		AddNewTutorialTypes(gameSave);
		AddNewFlagTypes(gameSave);
		AddNewCashStoreItemData(gameSave);
		AddNewAdRewardData(gameSave);
		
		// For saveFileVersion 1 and a target of 3, the loop calls UpdateTo2 and then UpdateTo3;
		// each step needs a public static method of that name that takes a GameSave.
		if (accountData.saveFileVersion < updateToVersionNumber) {
			Session.Log("GameSaveUpdates - game save version [{0}] will be updated to current version [{1}]", accountData.saveFileVersion, updateToVersionNumber);
			System.Type type = typeof(GameSaveUpdates);
			Singleton<PlayerDataManager>.Instance.SetActiveGameSave();
			int startUpdateFromVersion = accountData.saveFileVersion;
			for(int i = startUpdateFromVersion; i < updateToVersionNumber; i++) {
				string updateMethodName = string.Format("UpdateTo{0}", i+1);
				System.Reflection.MethodInfo updateTo = type.GetMethod(updateMethodName);
				if (updateTo == null) {
					Debug.LogError("GameSaveUpdates - attempting to update from version [{0}] to version [{1}] but no function exists to handle that update", accountData.saveFileVersion, updateToVersionNumber);
				}
				Session.Log("GameSaveUpdates - updating from version [{0}] to version [{1}]", i, i+1);
				updateTo.Invoke(null, new object[] { gameSave });
				Session.Log("GameSaveUpdates - finished updating to version [{0}]", i+1);
			}
			// The version is written only after every step has run.
			accountData.saveFileVersion = updateToVersionNumber;
			Session.Log("GameSaveUpdates - finished updating, now at version [{0}]", accountData.saveFileVersion);
		}
		else {
			Session.Log("GameSaveUpdates - game save already at current version [{0}]", accountData.saveFileVersion);
		}
	}

	public static void UpdateTo2(GameSave gameSave) {
		
	}

	private static void AddNewTutorialTypes(GameSave gameSave) {
		// Appends false entries until the list holds 18, one per tutorial index; a list that is
		// already that long is left unchanged.
		for(int i = gameSave.tutorialsViewed.Count; i < 18; i++) {
			Session.Log("GameSaveUpdates.AddNewTutorialTypes adding tutorialsViewed item at index {0} ({1})", i, (TutorialType)i);
			gameSave.tutorialsViewed.Add(false);
		}
	}

	private static void AddNewFlagTypes(GameSave gameSave) {
		// Appends false entries until the list holds 13, one per flag index.
		for(int i = gameSave.flags.Count; i < 13; i++) {
			Session.Log("GameSaveUpdates.AddNewFlagTypes adding flags item at index {0} ({1})", i, (FlagType)i);
			gameSave.flags.Add(false);
		}
	}

	private static void AddNewCashStoreItemData(GameSave gameSave) {
		// Save entries are matched to definitions by position: the new entry at index i is
		// initialised from the definition at index i, and existing entries keep their positions.
		for(int i = gameSave.cashStoreItemData.Count; i < Singleton<DefDataManager>.Instance.GetCashStoreItemDefs().Count; i++) {
			DefCashStoreItem itemDef = Singleton<DefDataManager>.Instance.GetCashStoreItemDef(i);
			Session.Log("GameSaveUpdates.AddNewCashStoreItemData adding DataCashStoreItem at index {0}, def ID: {1} -> {2}", i, itemDef.defId, itemDef.name);
			DataCashStoreItem item = new DataCashStoreItem();
			item.Init(itemDef.defId);
			gameSave.cashStoreItemData.Add(item);
		}
	}

	private static void AddNewAdRewardData(GameSave gameSave) {
		// Reads the last existing entry, so the save must already hold at least one ad reward
		// entry.
		DataAdReward dataAdReward = gameSave.adRewardData[gameSave.adRewardData.Count-1];
		bool awardAdUnlocked = false;
		
		if (dataAdReward.availableToClaim) {
			awardAdUnlocked = true;
		}
		
		int numAddedAdRewards = 0;
		for(int i = gameSave.adRewardData.Count; i < Singleton<DefDataManager>.Instance.GetAdRewardDefs().Count; i++) {
			DefAdReward itemDef = Singleton<DefDataManager>.Instance.GetAdRewardDef(i);
			Session.Log("GameSaveUpdates.AddNewAdRewardData adding DataAdReward at index {0}, def ID: {1} -> {2}", i, itemDef.defId, itemDef.description);
			DataAdReward item = new DataAdReward();

			// If the last existing reward was available to claim, only the first newly added
			// reward is initialised with true; every later one gets false.
			if (awardAdUnlocked && numAddedAdRewards == 0) {
				item.Init(itemDef.defId, true);
			}
			else {
				item.Init(itemDef.defId, false);
			}
			
			gameSave.adRewardData.Add(item);
			numAddedAdRewards++;
		}
	}
}

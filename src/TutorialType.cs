/// <summary>
/// Tutorials kept in the save by index (GameSaveUpdates pads the viewed list to 18).
/// </summary>
public enum TutorialType
{
	LEVEL_UP_DIGGER,
	BUY_ALL_DIGGER_UPGRADES,
	LEVEL_UP_HERO,
	HERO_LIST_BIG_BANG_BUTTON,
	HIRE_BENEFACTORS_1,
	HIRE_BENEFACTORS_2,
	BUILDINGS,
	ACHIEVEMENTS,
	AD_REWARDS,
	EARTHWORM
}

/// <summary>
/// Player stats that artifacts, buildings, digger upgrades, ad rewards and stat mods raise; the value is
/// their playerStatTypeDefId (texts "PlayerStatDesc_{id}").
/// </summary>
public enum PlayerStatType
{
	DiggerDpsMultiplier,
	AllDiggersDpsPercent,
	HeroDamagePercent,
	FossilDamageBonusPercent,
	ObsidianLayerHpReductionPercent,
	ObsidianFossilsPercent,
	EarthwormDiamondDropNumDiamonds,
	LayerMoneyPercent
}

/// <summary>
/// The in-game HUD's state: the hero skills' manager.
/// </summary>
public class GameHud
{
	private HeroSkillManager mHeroSkillManager = new HeroSkillManager();

	public HeroSkillManager heroSkillManager { get { return mHeroSkillManager; } }
}

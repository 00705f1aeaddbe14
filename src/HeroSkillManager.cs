using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Uses the hero skills and keeps their cooldowns: a used skill's effect lasts its duration, then
/// it cools down; it is not ready again until both have run out.
/// </summary>
public class HeroSkillManager
{
	private HashSet<int> mSkillsInUse = new HashSet<int>();
	private Dictionary<int, float> mCooldownEndTimes = new Dictionary<int, float>();

	public int numSkillsInCooldown {
		get {
			int num = 0;
			foreach (float endTime in mCooldownEndTimes.Values) {
				if (endTime > Time.time) {
					num++;
				}
			}
			return num;
		}
	}

	public bool SkillIsInUse(int heroSkillDefId)
	{
		return mSkillsInUse.Contains(heroSkillDefId);
	}

	/// <summary>
	/// Uses a bought skill that is ready (the HUD's skill button); the player's damage takes its
	/// effect now and drops back as it ends.
	/// </summary>
	public void UseSkill(DefHeroSkill heroSkillDef)
	{
		int defId = heroSkillDef.defId;
		float cooldownEndTime;
		if (!heroSkillDef.heroSkillData.isPurchased || SkillIsInUse(defId) ||
			(mCooldownEndTimes.TryGetValue(defId, out cooldownEndTime) && cooldownEndTime > Time.time)) {
			return;
		}
		mSkillsInUse.Add(defId);
		StartCooldown(defId, heroSkillDef.durationSeconds + heroSkillDef.cooldownSeconds);

		Player player = Singleton<ClickGame>.Instance.player;
		player.RecalculateDps();
		Singleton<ClickGame>.Instance.CallActionDelayed(() => {
			mSkillsInUse.Remove(defId);
			player.RecalculateDps();
		}, heroSkillDef.durationSeconds);
	}

	public void StartCooldown(int heroSkillDefId, float seconds)
	{
		mCooldownEndTimes[heroSkillDefId] = Time.time + seconds;
	}

	public void ResetCooldowns()
	{
		mCooldownEndTimes.Clear();
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the hero skills' cooldowns.
/// </summary>
public class HeroSkillManager
{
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

	public void StartCooldown(int heroSkillDefId, float seconds)
	{
		mCooldownEndTimes[heroSkillDefId] = Time.time + seconds;
	}

	public void ResetCooldowns()
	{
		mCooldownEndTimes.Clear();
	}
}

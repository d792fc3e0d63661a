/*
 * Accumulates combat statistics. Each SetBattleData call counts one hit, counts a critical hit
 * when flagged and adds the damage to a running total. SetSkillCount counts skill uses, and Reset,
 * which the constructor also runs, zeroes all of them.
 */
using UnityEngine;


public class AnalyticsRecord
{
	public int HitCount { get; private set; }
	public int CriticalHitCount { get; private set; }
	public int AverageDamage
	{
		get
		{
			// With no hits this returns 0 instead of dividing by zero. Otherwise integer division
			// truncates: hits of 100 and 251 give 351 / 2 = 175.
			if (HitCount == 0f)
				return 0;
			else
				return (int)totalDamage / HitCount;
		}
	}
	public int UsedSkillCount { get; private set; }

	private ulong totalDamage;

	public AnalyticsRecord()
	{
		this.Reset();
	}

	public void Reset()
	{
		HitCount = 0;
		CriticalHitCount = 0;
		UsedSkillCount = 0;
		totalDamage = 0;
	}

	public void SetBattleData(int damage, bool isCritical)
	{
		HitCount += 1;
		if (isCritical)
			CriticalHitCount += 1;
		totalDamage += (ulong)damage;
	}

	public void SetSkillCount()
	{
		UsedSkillCount += 1;
	}
}

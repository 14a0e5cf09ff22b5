using UnityEngine;

public partial class PlayerDatabase
{
	/// <summary>
	/// Strength of the timed skills Roar, Power Surge and Enhanced Weapons as a fraction (0.5 is
	/// +50%). Engine counts their durations down and zeroes these when they end; the durations are
	/// not saved, so neither are these.
	/// </summary>
	[System.NonSerialized] public float skillRoarNumber;
	[System.NonSerialized] public float skillPowersurgeNumber;
	[System.NonSerialized] public float skillEnhancedWeaponsNumber;

	/// <summary>
	/// A new medal of a random kind. Engine.AddMedal stacks it onto a medal of the same name.
	/// </summary>
	public Medal GetRandomMedalLoot()
	{
		int pick = Random.Range(0, Tuning.medalKinds.Length);
		return (Medal)System.Activator.CreateInstance(Tuning.medalKinds[pick]);
	}

	/// <summary>
	/// The owned medal of that name (Medal.nama), or null when the player has none.
	/// </summary>
	public Medal getMedalByName(string what)
	{
		foreach(Medal m in ArrayMedal)
		{
			if(m.nama == what)
			{
				return m;
			}
		}
		return null;
	}

	/// <summary>
	/// The sum of a passive skill's number over the active medals (the first six, the medal rows);
	/// unlearned skills give 0.
	/// </summary>
	public float getSkillNumberAccumulative(Skill.SkillType what)
	{
		float temp = 0;
		for(int i = 0; i < ArrayMedal.Count && i < 6; i++)
		{
			Skill s = ArrayMedal[i].getSkill(what);
			if(s != null)
			{
				temp += s.getSkillNumber(false);
			}
		}
		return temp;
	}
}

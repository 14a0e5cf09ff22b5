[System.Serializable]
public class Guardian
{
	/// <summary>
	/// Values 0 to maxGuardian-1 are the kinds PopupSummon offers, so a new kind goes before the
	/// end and raises maxGuardian.
	/// </summary>
	public enum EnumGuardianType
	{
		Ares		,
		Cupid		,
		Artemis		,
		Atlas		,
		Tenjin		,
		Henmez		,
		Valkyrie	,
		Fortuna		,
		Plutus		,
		Chronos		,
		Hestia		,
	}
	public const int maxGuardian = 11;

	/// <summary>
	/// Effect gained per level, by kind: a percent (set ATK, medal cost cut, cooldown cut, rebirth
	/// points, 10x gold chance, enemy gold, offline gold), or seconds for Chronos.
	/// </summary>
	static readonly float[] numberPerLevel = {25f, 25f, 25f, 25f, 3f, 3f, 10f, 1f, 20f, 1f, 10f};

	public EnumGuardianType guardianType;
	public int level = 1;
	public int maxLevel = 10;

	public Guardian(EnumGuardianType _type)
	{
		guardianType = _type;
	}

	public string SpriteName
	{
		get { return "guardian/guardian_" + guardianType.ToString().ToLower(); }
	}

	/// <summary>
	/// The number the description shows at that level; level 1 of Ares gives 25 (+25% ATK).
	/// </summary>
	public float getGuardianNumber(int whatlevel)
	{
		return numberPerLevel[(int)guardianType] * whatlevel;
	}

	/// <summary>
	/// Tokens to go from this level to the next: 5 at level 1, 45 at level 9.
	/// </summary>
	public double_evrac getGuardianUpgradeCost()
	{
		return 5 * level;
	}

	public string getGuardianName()
	{
		return LanguageManager.GetStringUI(guardianType.ToString());
	}

	public string getGuardianDesc(int whatlevel)
	{
		string temp = LanguageManager.GetStringUI(guardianType.ToString() + " Desc");
		return temp.Replace("xxx", getGuardianNumber(whatlevel).ToString());
	}
}

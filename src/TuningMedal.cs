using System.Collections.Generic;
using UnityEngine;

public partial class Tuning
{
	// Active skills: the parts of their effect that do not grow with the skill level (the level
	// part is the skill number, see Skill).
	public static int	skillRapidAttackCount			= 20;	// attacks
	public static int	skillBigPunchCount				= 5;	// hits
	public static float	skillEasterEggDuration			= 20;	// seconds
	public static float	skillGallopDuration				= 15;
	public static float	skillRoarDuration				= 15;
	public static float	skillEagleEyeDuration			= 15;
	public static float	skillPowersurgeDuration			= 15;
	public static float	skillStealGoldDuration			= 10;
	public static float	skillDoubleSalaryMultiplier		= 2;
	public static float	skillEnhancedWeaponsDuration	= 20;
	public static int	skillSmeltingStone				= 5;	// refine stones

	/// <summary>
	/// Every medal kind; medal loot draws one of them.
	/// </summary>
	public static System.Type[] medalKinds =
	{
		typeof(MedalCat),		typeof(MedalDog),		typeof(MedalHamster),	typeof(MedalParrot),
		typeof(MedalBunny),		typeof(MedalHorse),		typeof(MedalPanda),		typeof(MedalTortoise),
		typeof(MedalCrocodile),	typeof(MedalEagle),		typeof(MedalLion),		typeof(MedalWolf),
		typeof(MedalBear),		typeof(MedalElephant),	typeof(MedalGiraffe),	typeof(MedalWhale),
		typeof(MedalChicken),	typeof(MedalCow),		typeof(MedalPig),		typeof(MedalSheep),
	};

	/// <summary>
	/// The names (Medal.nama) of the medals of a set; Mythical has none yet.
	/// </summary>
	public static string[] getMedalSet(Medal.enumMedalSet whatSet)
	{
		List<string> temp = new List<string>();
		foreach(System.Type kind in medalKinds)
		{
			Medal m = (Medal)System.Activator.CreateInstance(kind);
			if(m.medalSet == whatSet)
			{
				temp.Add(m.nama);
			}
		}
		return temp.ToArray();
	}

	public static string getSetName(Medal.enumMedalSet whatSet)
	{
		string nama = "Home Pet";
		if(whatSet == Medal.enumMedalSet.Herbivore)
		{
			nama = "Herbivore";
		}
		else if(whatSet == Medal.enumMedalSet.Predator)
		{
			nama = "Predator";
		}
		else if(whatSet == Medal.enumMedalSet.Gigantic)
		{
			nama = "Gigantic";
		}
		else if(whatSet == Medal.enumMedalSet.Livestock)
		{
			nama = "Livestock";
		}
		else if(whatSet == Medal.enumMedalSet.Mythical)
		{
			nama = "Mythical";
		}
		return LanguageManager.GetStringUI(nama + " Set");
	}

	/// <summary>
	/// ATK multiplier of each medal of a set for how many medals of that set the player owns: one
	/// gives none, a full set of four doubles it.
	/// </summary>
	public static float getSetBonusMultiplier(int count)
	{
		if(count <= 1)
		{
			return 1f;
		}
		else if(count == 2)
		{
			return 1.2f;
		}
		else if(count == 3)
		{
			return 1.5f;
		}
		return 2f;
	}
}

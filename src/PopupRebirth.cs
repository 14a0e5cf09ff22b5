/*
 * Shows a rebirth popup that works out how many rebirth points the player would earn and offers
 * two ways to claim them: a normal rebirth from stage 50 up, or an instant rebirth for 150
 * diamonds. ShowPopup computes the points and stores them in pointRebirth, and both rebirth paths
 * add that stored value, so ShowPopup must run before either button works. A normal rebirth pauses
 * play and fades in ScreenRebirth with startRebirth as the callback. startRebirth resets progress
 * and fades the screen out, and doneFading then resumes play and checks achievements. An instant
 * rebirth adds the points without resetting stage, gold or medals.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupRebirth : ClickableGenericButton
{
	public Engine engine;
	public GameObject BlackScreenPopup;
	private bool canClick;

	public Text TextTitle;
	public Text TextInfo;
	public Text TextRebirth;
	public Text TextRebirthPoin;
	public Text TextBonus;
	public GameObject ButtonRebirth;
	public GameObject ButtonClose;
	public GameObject HolderRebirthPoin;

	public GameObject ScreenRebirth;
	public ParticleSystem ParticleRebirth;

	/// <summary>
	/// Set by ShowPopup and read later by both rebirth paths, which add this cached value instead
	/// of recomputing it.
	/// </summary>
	double_evrac pointRebirth;

	public GameObject ButtonInstantRebirth;
	public Text TextInstantRebirth;

	// Use this for initialization
	void Start ()
	{
		this.gameObject.SetActive (false);
		ScreenRebirth.gameObject.SetActive (false);
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			HidePopup ();
		}
	}

	public override void ButtonClick (string what)
	{
		if (what == "ButtonClose") {
			HidePopup ();
		} else if (what == "ButtonRebirth") {
			// A normal rebirth needs stage 50 or higher. Below that the click does nothing, which
			// matches ShowPopup hiding ButtonRebirth in that case.
			if (engine.pdb.playerCurrentStage >= 50) {
				ScreenRebirth.transform.localPosition = new Vector3 (0, 0, 0);
				ScreenRebirth.gameObject.SetActive (true);
				engine.SetIsPlaying (false, "Start Rebirth");
				// The screen starts fully transparent and fades to opaque over 2 seconds, and
				// startRebirth runs as the completion callback of that fade.
				Misc.SetColorAlpha (ScreenRebirth, 0);
				ScreenRebirth.FadeTo (1f, 2f, startRebirth);
				ParticleRebirth.Play ();
				HidePopup ();
				SoundManager.playAudio ("sfx_rebirth");
			}
		} else if (what == "ButtonInfoInstant") {
			engine.popupInfoText.ShowPopup ("Instant Rebirth", "Instant Rebirth Info");
			SoundManager.playAudio ("sfxClick_2");
		} else if (what == "ButtonInstantRebirth") {
			// Grants the same points and counter increment as a normal rebirth but keeps stage,
			// gold and medals. Achievements are checked at once because there is no fade to wait
			// for.
			if (engine.pdb.playerDiamond >= 150) {
				engine.pdb.playerRebirthToken += pointRebirth;
				engine.pdb.rebirthCounter++;
				engine.pdb.CalculateNewAttack ();
				engine.RefreshAllMedalPrefab ();
				engine.RefreshTabGuardian ();
				engine.AddDiamond (-150);
				HidePopup ();
				engine.numberManager.ShowFloatingText (LanguageManager.GetStringUI ("Instant Rebirth"), engine.Hero.transform.position);
				CheckAchievementRebirth ();
			} else {
				Debug.Log ("not enough diamonds to instant rebirth");
			}
		}
	}

	public void startRebirth ()
	{
		// Reached only after the fade-in completes. Points and counter are added first, then every
		// medal is reset and gold and stages go back to their starting values. Attack is
		// recalculated before the refreshes so the UI shows the post-rebirth stats.
		engine.pdb.playerRebirthToken += pointRebirth;
		engine.pdb.rebirthCounter++;
		foreach (Medal medal in engine.pdb.ArrayMedal) {
			medal.ResetMedal ();
		}
		engine.pdb.playerGold = 0d;
		engine.pdb.playerCurrentStage = 1;
		engine.pdb.playerCurrentMiniStage = 1;
		engine.pdb.CalculateNewAttack ();
		engine.RefreshAllMedalPrefab ();
		engine.RefreshLevelProgress (false);
		engine.RefreshGold ();
		engine.RefreshButtonTopLeft ();
		engine.RefreshBottomTab ();
		engine.RefreshTabGuardian ();
		// An enemy that is still on screen is moved far out of view, boss state is saved with 0,
		// and the reference is cleared before a new enemy is spawned.
		if (engine.selectedEnemyPrefab != null) {
			engine.selectedEnemyPrefab.transform.position = new Vector3 (9999, 9999, 1);
			BossManager.sharedBossManager.SaveGame (0);
			engine.selectedEnemyPrefab = null;
			

			engine.SpawnNewEnemy ();
		}
		// Fades back out over 1.5 seconds while auto progress is switched on. Play stays paused
		// until doneFading runs.
		ScreenRebirth.FadeTo (0f, 1.5f, doneFading);
		ParticleRebirth.Stop ();
		engine.HideButtonFightBoss ();

		engine.pdb.setAutoProgress (true);
	}

	public void doneFading ()
	{
		engine.SetIsPlaying (true, "doneFading");
		ScreenRebirth.gameObject.SetActive (false);
		// Runs after rebirthCounter has already been incremented, so the achievement check sees
		// the new count.
		CheckAchievementRebirth ();
	}

	void CheckAchievementRebirth ()
	{
		engine.pdb.TryClearAchievement (Achievement.enumNumberUsed.rebirthCounter, engine.pdb.rebirthCounter, engine);
		engine.googleManager.achievementUnlock ("ACHIEVEMENT_ID_1");
		engine.googleManager.achievementIncrement ("ACHIEVEMENT_ID_2");
	}

	public void ShowPopup ()
	{
		engine.TherePopup = true;
		this.transform.localPosition = new Vector3 (0, 0, 0);
		this.gameObject.SetActive (true);
		BlackScreenPopup.transform.localPosition = new Vector3 (0, 0, 0);
		BlackScreenPopup.gameObject.SetActive (true);

		this.transform.localScale = new Vector3 (1.1f, 1.1f, 1.1f);
		this.gameObject.ScaleTo (1f, 0.1f, null);

		ButtonClose.transform.localScale = new Vector3 (1, 1, 1);

		TextTitle.text = LanguageManager.GetStringUI ("Rebirth");
		TextInfo.text = LanguageManager.GetStringUI ("RebirthInfo");
		TextRebirth.text = LanguageManager.GetStringUI ("startRebirth");
		TextInstantRebirth.text = LanguageManager.GetStringUI ("INSTANT REBIRTH");

		//CALC

		PlayerDatabase PDB = engine.pdb;
		// Base 5, plus one per full 10 stages past 50, plus one per 150 total medal levels, all
		// using integer division. For stage 73 with medal levels summing to 320, that gives 5 +
		// 23/10 + 320/150 = 5 + 2 + 2 = 9. Below stage 50 depth is negative and truncates toward
		// zero: stage 30 gives -20/10 = -2, so 3 points.
		int depth = PDB.playerCurrentStage - 50;
		pointRebirth = 5;
		pointRebirth += depth / 10;

		int totalMedalLevel = 0;
		foreach (Medal medal in engine.pdb.ArrayMedal) {
			totalMedalLevel += medal.level;
		}
		pointRebirth += totalMedalLevel / 150;

		string extraString = string.Empty;
		// Percent bonuses from the skill, equipment and Valkyrie guardian are summed here as
		// fractions. Each one is listed on its own line, and a newline is added only when text
		// already precedes it.
		float bonusRate = 0f;

		float skillLongLifespan = PDB.getSkillNumberAccumulative (Skill.SkillType.LongLifespan);
		if (skillLongLifespan > 0) {
			extraString += LanguageManager.GetStringUI ("longLifespanBonus") + " +" + skillLongLifespan + "%";
			bonusRate += skillLongLifespan / 100f;
		}
		float rebirthEquipmentBonus = PDB.getEquipmentStats (Equipment.enumStatsSkill.RebirthPoint);
		if (rebirthEquipmentBonus > 0) {
			if (extraString != string.Empty)
				extraString += "\n";
			extraString += LanguageManager.GetStringUI ("Equipment Bonus") + " +" + rebirthEquipmentBonus + "%";
			bonusRate += rebirthEquipmentBonus / 100f;
		}
		float valkyrieAmount = PDB.getGuardianNumberAccumulative (Guardian.EnumGuardianType.Valkyrie);
		if (valkyrieAmount > 0) {
			if (extraString != string.Empty)
				extraString += "\n";
			extraString += LanguageManager.GetStringUI ("Valkyrie Blessing") + " +" + valkyrieAmount + "%";
			bonusRate += valkyrieAmount / 100f;
		}

		TextBonus.text = extraString;

		// For example, 9 points with a 10% skill and a 5% equipment bonus give a bonusRate of
		// 0.15, so 9 + 1.35 = 10.35 before Floor is applied.
		pointRebirth += pointRebirth * bonusRate;

		pointRebirth.Floor ();
		TextRebirthPoin.text = pointRebirth.print ();
		// Forces the holder to re-layout immediately so its size matches the new point text in
		// this same frame.
		LayoutRebuilder.ForceRebuildLayoutImmediate (HolderRebirthPoin.GetComponent<RectTransform> ());

		if (PDB.playerCurrentStage >= 50) {
			ButtonRebirth.gameObject.SetActive (true);
		} else {
			ButtonRebirth.gameObject.SetActive (false);
		}

		ButtonInstantRebirth.transform.localScale = new Vector3 (1, 1, 1);
		// Below 150 diamonds the button is disabled and greyed out. The click handler also checks
		// the balance again.
		if (engine.pdb.playerDiamond < 150) {
			ButtonInstantRebirth.GetComponent<GenericButtonBehaviour> ().SetButtonState (false);
			ButtonInstantRebirth.GetComponent<Image> ().color = Misc.GetColor (80f, 80f, 80f, 1f);
			TextInstantRebirth.color = Misc.GetColor (236f, 210f, 161f, 1f);
		} else {
			ButtonInstantRebirth.GetComponent<GenericButtonBehaviour> ().SetButtonState (true);
			ButtonInstantRebirth.GetComponent<Image> ().color = Color.white;
			TextInstantRebirth.color = Misc.GetColor (64f, 41f, 10f, 1f);
		}

		engine.googleManager.ShowBannerAds ();
	}

	public void HidePopup ()
	{
		engine.TherePopup = false;
		this.gameObject.SetActive (false);
		BlackScreenPopup.gameObject.SetActive (false);
		engine.googleManager.HideBannerAds ();
	}
}

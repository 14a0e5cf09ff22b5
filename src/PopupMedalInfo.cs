/*
 * Shows a detail popup for one Medal with a status tab and a skill tab, and lets the player spend
 * that medal's skill points. ShowPopup stores the medal, claims or shares engine.TherePopup, and
 * draws the open tab through ToggleTab. ToggleTab calls RefreshTabStatus or RefreshTabSkill, and
 * RefreshTabSkill ends in SelectSkill, which fills the skill description and sets the upgrade
 * button. ButtonClick receives button names as strings; an upgrade writes straight into the
 * medal's skill points and skill level, and then the engine recalculates attack. The selected
 * skill index is stored on the Medal as popupSkillSelected, so each medal keeps its own selection
 * between openings.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class PopupMedalInfo : ClickableGenericButton {

	public Engine engine;
	public GameObject BlackScreenPopup;
	/// <summary>
	/// Medal being shown, set by ShowPopup and read by every refresh method, so those methods need
	/// ShowPopup to have run first.
	/// </summary>
	private Medal ActiveMedal;

	public Text TextNama;

	public GameObject ButtonClose;

	public GameObject ToggleStatus;
	public Text TextStatus;

	public GameObject ToggleSkill;
	public Text TextSkill;
	
	public Image ImageIcon;
	public Text TextSkillPoint;

	/// <summary>
	/// 0 is the status tab and 1 the skill tab. The value survives hiding, so the popup reopens on
	/// the last tab chosen and starts on the skill tab.
	/// </summary>
	private int ActiveTab = 1;

	public GameObject TabStatus;
	public Text TextBaseStatsInfo;
	public Text TextBaseStatsNumber;
	public Text TextMedalSet;
	public Text TextStackBonus;

	public GameObject TabSkill;
	public Image ImageActiveSkill;
	public GameObject SkillPassive_1;
	public Text TextSkillPassive_1;
	public GameObject SkillPassive_2;
	public Text TextSkillPassive_2;
	public GameObject SkillPassive_3;
	public Text TextSkillPassive_3;
	public Text TextNamaSkill;
	public Text TextInfoSkill;

	public GameObject ButtonUpgrade;
	public Text TextButtonUpgrade;

	public GameObject ImageActiveSkillSelected;
	public GameObject ImagePassiveSkillSelected;

	private bool canClick;

	// Use this for initialization
	void Start () {
		// Hidden at start so the popup appears only through ShowPopup.
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

		if (this.canClick) {
			if (Input.GetMouseButtonUp (0)) {
				this.canClick = false;
			}
		}

		if (Input.GetKeyDown (KeyCode.Escape))
		{
			HidePopup();
		}
	}

	/// <summary>
	/// Dispatches on the clicked button's name; a name not listed here does nothing.
	/// </summary>
	public override void ButtonClick(string what) {

		if(what == "ButtonClose") {
			HidePopup();
            SoundManager.playAudio("sfxPop");
        }
        else if(what == "ImageActiveSkill") {
			SelectSkill(0);
            SoundManager.playAudio("sfxSelect");
        }
        else if(what == "SkillPassive_1") {
			SelectSkill(1);
            SoundManager.playAudio("sfxSelect");
        }else if(what == "SkillPassive_2") {
			SelectSkill(2);
            SoundManager.playAudio("sfxSelect");
        }else if(what == "SkillPassive_3") {
			SelectSkill(3);
            SoundManager.playAudio("sfxSelect");
        } else if (what == "ToggleStatus") {
			ToggleTab(0);
            SoundManager.playAudio("sfxClick");
        } else if (what == "ToggleSkill") {
			ToggleTab(1);
            SoundManager.playAudio("sfxClick");
        }
        else if (what == "ButtonUpgrade") {

			// Maximum Level tidak ada yang bisa upgrade
            if ((ActiveMedal.skillPointAvailable > 0) && (ActiveMedal.medalSkill[ActiveMedal.popupSkillSelected].skillLevel < ActiveMedal.medalSkill[ActiveMedal.popupSkillSelected].skillMaxLevel)) {
				// The guard above makes this count at least 1. For example, 3 points at level 9 of
				// 10 gives 1 in every level-up mode.
				int upgradeTimes = getUpgradeTimes();
				ActiveMedal.skillPointAvailable -= upgradeTimes;
				ActiveMedal.medalSkill[ActiveMedal.popupSkillSelected].skillLevel += upgradeTimes;

				ParticleManager.Create("ParticleSkillUpgrade", new Vector2(0,-0.4f));
				
				// The skill tab is redrawn first so the point and level text update. Then attack
				// is recalculated and the medal prefabs are refreshed.
				RefreshTabSkill();
				engine.pdb.CalculateNewAttack();
				engine.RefreshAllMedalPrefab();

                SoundManager.playAudio("sfxLevelSkill");
            }

        }
        else if (what == "TextStackBonus") {
			// The stack bonus text also acts as a button that opens a help popup.
			engine.popupInfoText.ShowPopup("ATKBonuses", "helpATKBonuses");
		}

    }

	/// <summary>
	/// Opens the popup for whatMedal. If another popup already owns engine.TherePopup, this
	/// one remembers that and does not clear the flag or hide the banner on close.
	/// </summary>
	public void ShowPopup(Medal whatMedal) {

		ActiveMedal = whatMedal;

        if (engine.TherePopup) {
            thereAnotherPopup = true;
        }
        else {
            thereAnotherPopup = false;
            engine.TherePopup = true;
        }

        // Resets to the parent's origin and restores the close button's scale before showing.
        transform.localPosition = new Vector3(0, 0, 0);
		gameObject.SetActive(true);
        ButtonClose.transform.localScale = new Vector3(1, 1, 1);

        ImageIcon.sprite = AssetManager.GetSprite(ActiveMedal.imageName);
        TextNama.text = LanguageManager.GetStringUI(ActiveMedal.nama);
        TextSkillPoint.text = LanguageManager.GetStringUI("Skill Point :") + " " + ActiveMedal.skillPointAvailable;
		// Redraws whichever tab was open last, which also loads the new medal's data into it.
		ToggleTab(ActiveTab);

		// Starts slightly enlarged and shrinks to normal size over 0.1 seconds as an opening
		// effect.
		transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        gameObject.ScaleTo(1f, 0.1f);

        TextStatus.text = LanguageManager.GetStringUI("STATUS");
        TextSkill.text = LanguageManager.GetStringUI("SKILL");

        engine.googleManager.ShowBannerAds();

    }

    /// <summary>
    /// True when engine.TherePopup was already set at open time; HidePopup then leaves that flag
    /// and the banner to the other popup.
    /// </summary>
    private bool thereAnotherPopup = false;
    public void HidePopup() {
		if (!thereAnotherPopup) {
            engine.TherePopup = false;
			engine.googleManager.HideBannerAds();
        }
        gameObject.SetActive(false);
	}

	/// <summary>
	/// Only 0 and 1 change the visuals. Each branch swaps the toggle sprites, text colours, outline
	/// and shadow, shows one tab while hiding the other, and then fills the shown tab.
	/// </summary>
	public void ToggleTab(int whatTab) {
		ActiveTab = whatTab;

		if(ActiveTab == 0) {
			ToggleStatus.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/popup_medal_toggle_active");
			ToggleSkill.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/popup_medal_toggle_nonactive");

			TextStatus.color =  Misc.GetColor(255, 255, 255);
			TextStatus.GetComponent<Outline>().enabled = true;
			TextStatus.GetComponent<Shadow>().enabled = true;
			TextSkill.color = Misc.GetColor(64, 41, 10);
			TextSkill.GetComponent<Outline>().enabled = false;
			TextSkill.GetComponent<Shadow>().enabled = false;
			TabStatus.SetActive(true);
			TabSkill.SetActive(false);
			RefreshTabStatus();
		}
		else if(ActiveTab == 1) {
			ToggleStatus.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/popup_medal_toggle_nonactive");
			ToggleSkill.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/popup_medal_toggle_active");

			TextSkill.color = Misc.GetColor(255, 255, 255);
			TextSkill.GetComponent<Outline>().enabled = true;
			TextSkill.GetComponent<Shadow>().enabled = true;
			TextStatus.color = Misc.GetColor(64, 41, 10);
			TextStatus.GetComponent<Outline>().enabled = false;
			TextStatus.GetComponent<Shadow>().enabled = false;
			TabSkill.SetActive(true);
			TabStatus.SetActive(false);
			RefreshTabSkill();
		}
	}

	/// <summary>
	/// Fills two text columns line by line, labels in TextBaseStatsInfo and the level, attack and
	/// stack values in TextBaseStatsNumber, so both must keep the same line order.
	/// </summary>
	public void RefreshTabStatus() {
        string statText = LanguageManager.GetStringUI("Level") + " :";
        statText += "\n" + LanguageManager.GetStringUI("ATK") + " :";
        statText += "\n" + LanguageManager.GetStringUI("Stack") + " :";
        TextBaseStatsInfo.text = statText;

        string statNumber = ActiveMedal.getLevelDisplay() + "\n" + 
							ActiveMedal.getAttack(engine.pdb).print() + "\n" + 
							ActiveMedal.stack;
		TextBaseStatsNumber.text = statNumber;
		Debug.Log("medal "+ActiveMedal.nama+" stack = "+ActiveMedal.stack);

		string statStackBonus = string.Empty;
		// The level bonus is doubled for each full 50 levels. For example, level 120 gives 120/50
		// = 2 doublings, x4, level 150 gives x8, and level 49 gives x1.
		int levelOutput = ActiveMedal.getLevelDisplay();
		int howMuchTimesBonus = levelOutput / 50;
		if(howMuchTimesBonus > 0) {
			statStackBonus += LanguageManager.GetStringUI("ATK") + " x" + System.Math.Pow(2, howMuchTimesBonus).ToString("N0");
		}
		else {
			statStackBonus += LanguageManager.GetStringUI("ATK") + " x1";
		}
		statStackBonus += "\n\n";

		// A stack of 0 or 1 shows x1. A higher stack adds multiplierDamageStack for each copy past
		// the first, so stack 3 gives twice that value plus 1.
		if(ActiveMedal.stack <= 1) {
			statStackBonus += LanguageManager.GetStringUI("ATK") + " x1";
		}
		else {
			float atkMultiplier = ((ActiveMedal.stack-1) * Tuning.multiplierDamageStack ) + 1f;
			statStackBonus += LanguageManager.GetStringUI("ATK") + " x" + atkMultiplier.ToString();
		}
		TextStackBonus.text = statStackBonus;

		// Lists each medal name of this medal's set, grey when the player lacks it and cyan when
		// owned, and counts the owned ones. For example, 2 owned of 4 shows [2 / 4] and the
		// multiplier Tuning gives for 2.
		string statSetMedal = Tuning.getSetName(ActiveMedal.medalSet);

		string[] arrayMedal = Tuning.getMedalSet(ActiveMedal.medalSet);

		string bracket = string.Empty;
		int unlocked = 0;
		for(int i=0; i<arrayMedal.Length; i++) {

			Medal thisMedal = engine.pdb.getMedalByName(arrayMedal[i]);

			if(thisMedal == null) {
				// klo null brarti belum dapet.
				bracket += "\n     <color=#a0a0a0>" + LanguageManager.GetStringUI(arrayMedal[i]) + "</color>";
			}
			else {
				unlocked++;
				bracket += "\n     <color=#00FFFC>" + LanguageManager.GetStringUI(arrayMedal[i]) + "</color>";
			}
		}

		statSetMedal += " [" + unlocked + " / " + arrayMedal.Length + "]";
		statSetMedal += bracket;
		statSetMedal += "\n" + LanguageManager.GetStringUI("ATK") + " x" + Tuning.getSetBonusMultiplier(unlocked);

		TextMedalSet.text = statSetMedal;
    }

	/// <summary>
	/// Reads medalSkill indexes 0 to 3: index 0 is the active skill and 1 to 3 are the passives.
	/// </summary>
	public void RefreshTabSkill() {

		TextSkillPoint.text = LanguageManager.GetStringUI("Skill Point :") + " " + ActiveMedal.skillPointAvailable;

		ImageActiveSkill.sprite = AssetManager.GetSprite(ActiveMedal.medalSkill[0].skillIconImage);
		TextSkillPassive_1.text = LanguageManager.GetStringUI(ActiveMedal.medalSkill[1].skillName);
		TextSkillPassive_2.text = LanguageManager.GetStringUI(ActiveMedal.medalSkill[2].skillName);
		TextSkillPassive_3.text = LanguageManager.GetStringUI(ActiveMedal.medalSkill[3].skillName);

		// Re-applies the medal's stored selection, which redraws the description and the upgrade
		// button.
		SelectSkill(ActiveMedal.popupSkillSelected);
	}

	/// <summary>
	/// Index 0 highlights the active skill icon. Indexes 1 to 3 move the single passive highlight
	/// onto that slot's position.
	/// </summary>
	private void SelectSkill(int _numb) {

		ActiveMedal.popupSkillSelected = _numb;
		Skill thisSkill = null;
		if(ActiveMedal.popupSkillSelected == 0) {
			thisSkill = ActiveMedal.medalSkill[0];
			ImageActiveSkillSelected.SetActive(true);
			ImageActiveSkillSelected.FadeIn(0.2f);
			ImagePassiveSkillSelected.SetActive(false);
		}
		else {
			ImageActiveSkillSelected.SetActive(false);
			ImagePassiveSkillSelected.SetActive(true);
			ImagePassiveSkillSelected.FadeIn(0.2f);
			if(ActiveMedal.popupSkillSelected == 1) {
				thisSkill = ActiveMedal.medalSkill[1];
				ImagePassiveSkillSelected.transform.position = SkillPassive_1.transform.position;
			}
			else if(ActiveMedal.popupSkillSelected == 2) {
				thisSkill = ActiveMedal.medalSkill[2];
				ImagePassiveSkillSelected.transform.position = SkillPassive_2.transform.position;
			}
			else if(ActiveMedal.popupSkillSelected == 3) {
				thisSkill = ActiveMedal.medalSkill[3];
				ImagePassiveSkillSelected.transform.position = SkillPassive_3.transform.position;
			}
		}


		string namaSkill = LanguageManager.GetStringUI(thisSkill.skillName);
		namaSkill += " [" + thisSkill.skillLevel + " / " + thisSkill.skillMaxLevel + "]";
		TextNamaSkill.text = namaSkill;

		// The description uses placeholders. xxx% is replaced before xxx so the percent form keeps
		// its sign, and yyy% shows a tenth of the skill number, so 25 shows as 2.5%.
		string infoSkill = LanguageManager.GetStringUI(thisSkill.skillName + " Desc");
		string colorString = "<color=#FFFF00>" + thisSkill.getSkillNumber(true).ToString() + "%</color>";
		infoSkill = infoSkill.Replace("xxx%", colorString);
		string colorString_flat = "<color=#FFFF00>" + thisSkill.getSkillNumber(true).ToString() + "</color>";
		infoSkill = infoSkill.Replace("xxx", colorString_flat);

		string colorString_atkEarning = "<color=#FFFF00>" + (thisSkill.getSkillNumber(true) / 10f).ToString() + "%</color>";
		infoSkill = infoSkill.Replace("yyy%", colorString_atkEarning);

		// A cooldown line is added only for skills that have one. For three skill types the shown
		// value is reduced by the unformatted skill number and highlighted, so 60 minus 15 shows
		// 45.
		if(thisSkill.skillMaxCooldown > 0) {
			float maxCooldown = thisSkill.skillMaxCooldown;
			string maxCooldownString = maxCooldown.ToString();
			if(thisSkill.skillType == Skill.SkillType.ChestCaller || thisSkill.skillType == Skill.SkillType.Smelting || thisSkill.skillType == Skill.SkillType.DoubleSalary) {
				maxCooldown -= thisSkill.getSkillNumber(false);
				maxCooldownString = "<color=#FFFF00>"+maxCooldown.ToString()+"</color>";
			}
			infoSkill += "\n" + LanguageManager.GetStringUI("Cooldown :") + " " + maxCooldownString + " " + LanguageManager.GetStringUI("seconds");
		}

		if(thisSkill.skillLevel <= 0) {
			infoSkill += "\n" + LanguageManager.GetStringUI("NotLearned");
		}

		TextInfoSkill.text = infoSkill;



		// The button is enabled under the same test ButtonClick uses. Its label gains xN when one
		// press would spend more than one point.
		int skillLvl = ActiveMedal.medalSkill[ActiveMedal.popupSkillSelected].skillLevel;
		int skillMaxLvl = ActiveMedal.medalSkill[ActiveMedal.popupSkillSelected].skillMaxLevel;
		if((ActiveMedal.skillPointAvailable > 0) && (skillLvl < skillMaxLvl)) {
			ButtonUpgrade.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_fight_boss");
			ButtonUpgrade.GetComponent<GenericButtonBehaviour>().SetButtonState(true);
			TextButtonUpgrade.color = Misc.GetColor(64, 41, 10);
			string upgradeText = LanguageManager.GetStringUI("UPGRADE");
			int upgradeTimes = getUpgradeTimes();

			if(upgradeTimes > 1) {
				upgradeText += " x" + upgradeTimes;
			}
			TextButtonUpgrade.text = upgradeText;
		}
		else {
			ButtonUpgrade.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_fight_boss_disabled");
			ButtonUpgrade.GetComponent<GenericButtonBehaviour>().SetButtonState(false);
			TextButtonUpgrade.color = Misc.GetColor(80, 80, 80);
			TextButtonUpgrade.text = LanguageManager.GetStringUI("UPGRADE");
		}
	}

	/// <summary>
	/// Gives the points one press spends: 1, up to 5, or all available for optionMedalLevelup 0, 1
	/// or 2, with any other value keeping 1. The count is then capped by the levels left: mode 1
	/// with 12 points at level 8 of 10 gives min(5, 12) = 5, capped to 2.
	/// </summary>
	private int getUpgradeTimes() {
		int howMuchTimes = 1;
		if(engine.pdb.optionMedalLevelup == 1) {
			howMuchTimes = Mathf.Min(5, ActiveMedal.skillPointAvailable);
		}
		else if(engine.pdb.optionMedalLevelup == 2) {
			howMuchTimes = ActiveMedal.skillPointAvailable;
		}
		int skillLvl = ActiveMedal.medalSkill[ActiveMedal.popupSkillSelected].skillLevel;
		int skillMaxLvl = ActiveMedal.medalSkill[ActiveMedal.popupSkillSelected].skillMaxLevel;
		int remainingPoints = skillMaxLvl - skillLvl;
		howMuchTimes = Math.Min(howMuchTimes, remainingPoints);
		return howMuchTimes;
	}
}

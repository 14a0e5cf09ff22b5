/*
 * Shows one guardian's level, its effect at the current and next level, the player's rebirth
 * tokens and the upgrade cost, and lets the player spend tokens to raise the level. ShowPopup
 * stores the guardian in thisGuardian, which RefreshPopup and the upgrade branch both read, so
 * ShowPopup must run before either. A successful upgrade recalculates attack and refreshes this
 * popup, the guardian tab and the medal prefabs. Escape or Close hides it and the banner ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupGuardian : ClickableGenericButton {
	public Engine engine;
	public GameObject BlackScreenPopup;
	private bool canClick;

	public GameObject ButtonClose;
	public GameObject ButtonUpgrade;
	public Text TextTitle, TextNamaGuardian, TextLevel, TextCurrentLevel;
	public Text TextCurrentEffect,TextNextLevel,TextNextEffect,TextYour,TextYourToken,TextCost,TextCostToken,TextUpgrade;

	private Guardian thisGuardian;

	void Start () {
		this.gameObject.SetActive(false);
	}

	public override void ButtonClick (string what)
	{
		if (what=="ButtonClose") {
			HidePopup();
		} else if (what == "ButtonUpgrade") {

			// This repeats the condition RefreshPopup uses to enable the button. The cost is read
			// before level++, so it is the price of moving from the current level to the next.
			if ( engine.pdb.playerRebirthToken >= thisGuardian.getGuardianUpgradeCost() && thisGuardian.level < thisGuardian.maxLevel) {
				engine.pdb.playerRebirthToken -= thisGuardian.getGuardianUpgradeCost();

				thisGuardian.level++;

				// Attack is recalculated after the level change. The popup is then refreshed so
				// level, cost and button state reflect the new level.
				engine.pdb.CalculateNewAttack();
					RefreshPopup();
				engine.RefreshTabGuardian();
				engine.RefreshAllMedalPrefab();
				ParticleManager.Create("ParticleSkillUpgrade",new Vector2(0f,-0.4f));
				SoundManager.playAudio ("sfxLevelSkill");

			}

		}
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) { HidePopup(); }
	}

	public void ShowPopup(Guardian _whatGuardian) {

		engine.TherePopup = true;
		thisGuardian = _whatGuardian;

		transform.localPosition = new Vector3(0,0,0);
		this.gameObject.SetActive(true);
		BlackScreenPopup.transform.localPosition = new Vector3(0,0,0);
		BlackScreenPopup.gameObject.SetActive(true);

		// The popup starts at 1.1 scale and shrinks to 1 over 0.1 seconds.
		transform.localScale = new Vector3(1.1f,1.1f,1.1f);
		this.gameObject.ScaleTo(1f,0.1f);
		ButtonClose.transform.localScale = new Vector3(1f,1f,1f);
		TextUpgrade.text = LanguageManager.GetStringUI("UPGRADE");
		// RefreshPopup needs thisGuardian, which was set above.
		RefreshPopup();

		engine.googleManager.ShowBannerAds();
	}
	
	public void HidePopup() {
		engine.TherePopup = false;
		this.gameObject.SetActive(false);
		BlackScreenPopup.gameObject.SetActive(false);

		engine.googleManager.HideBannerAds();
	}

	private void RefreshPopup(){
		
		TextTitle.text =  LanguageManager.GetStringUI("Guardian");
		TextNamaGuardian.text =  thisGuardian.getGuardianName();
		TextLevel.text =  LanguageManager.GetStringUI("Level") + " "+ thisGuardian.level + " / "+thisGuardian.maxLevel;

		//current level = x
		TextCurrentLevel.text = LanguageManager.GetStringUI("Current Level");
		TextCurrentEffect.text = thisGuardian.getGuardianDesc(thisGuardian.level);
		TextNextLevel.text = LanguageManager.GetStringUI("Next Level");
		TextNextEffect.text = thisGuardian.getGuardianDesc(thisGuardian.level+1);

		//Your token
		TextYour.text =  LanguageManager.GetStringUI("Your");
		// Each fitter runs after its text is set, so the width matches the new string.
		Misc.TextContentWidthFitter(TextYour);
		TextYourToken.text =  " : " + engine.pdb.playerRebirthToken.print();
		Misc.TextContentWidthFitter(TextYourToken);

		//Cost 
		TextCost.text = LanguageManager.GetStringUI("Cost");
		Misc.TextContentWidthFitter(TextCost);
		TextCostToken.text =  " : " + thisGuardian.getGuardianUpgradeCost().print();
		Misc.TextContentWidthFitter(TextCostToken);

		//Button Upgrade
		if ( engine.pdb.playerRebirthToken >= thisGuardian.getGuardianUpgradeCost() && thisGuardian.level < thisGuardian.maxLevel) {
			ButtonUpgrade.GetComponent<Image>().color = Misc.GetColor(255f,255f,255f,1f);
			ButtonUpgrade.GetComponent<GenericButtonBehaviour>().SetButtonState(true);
			Misc.SetColorAlpha(TextUpgrade.gameObject, 1f);
		} else {
			ButtonUpgrade.GetComponent<Image>().color = Misc.GetColor(110f,110f,110f,1f);
			ButtonUpgrade.GetComponent<GenericButtonBehaviour>().SetButtonState(false);
			Misc.SetColorAlpha(TextUpgrade.gameObject, 0.5f);
		}


	}

}

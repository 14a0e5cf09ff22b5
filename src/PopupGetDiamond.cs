using UnityEngine;
using UnityEngine.UI;

public class PopupGetDiamond : ClickableGenericButton {

	public Engine engine;
	public Text TextTitle;
	public Text TextDiamond;
	public Text TextThanks;
	public GameObject ImageDiamond;

	// Use this for initialization
	void Start () {
		// Starts hidden until ShowPopup or ShowPopupDoubleATK activates it.
		gameObject.SetActive(false);
	}
	
	public void ShowPopup(string whatText, int diamondPlus) {
		gameObject.SetActive(true);
		transform.localPosition = new Vector3(0,0,0);
		// Starts slightly enlarged so the ScaleTo call can settle it back to scale 1.
		transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
		gameObject.ScaleTo(1, 0.1f, null);
		TextTitle.alignment = TextAnchor.UpperCenter;
		TextTitle.text = LanguageManager.GetStringUI(whatText);
		// For example, a diamondPlus of 5 shows "+5".
		TextDiamond.text = "+" + diamondPlus.ToString();
		TextThanks.text = LanguageManager.GetStringUI("THANKS");
		TextDiamond.gameObject.SetActive(true);
		ImageDiamond.SetActive(true);
		engine.googleManager.ShowBannerAds();
	}
	public void ShowPopupDoubleATK() {
		gameObject.SetActive(true);
		transform.localPosition = new Vector3(0,0,0);
		transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
		gameObject.ScaleTo(1, 0.1f, null);
		string s = LanguageManager.GetStringUI("cashDoubleATKThanks");
		// Order matters: the damage is read before cashDoubleATK is set and the attack
		// recalculated, so the two placeholders get the old and new values.
		s = s.Replace("DamageBefore", engine.pdb.getPlayerDamage().print());
		engine.pdb.cashDoubleATK = true;
		engine.pdb.CalculateNewAttack();
		s = s.Replace("DamageAfter", engine.pdb.getPlayerDamage().print());
		TextTitle.text = s;
		TextTitle.alignment = TextAnchor.MiddleCenter;
		TextThanks.text = LanguageManager.GetStringUI("THANKS");
		// Both show methods set these visibility flags on each call, because one popup object
		// serves both variants.
		TextDiamond.gameObject.SetActive(false);
		ImageDiamond.SetActive(false);
		engine.googleManager.ShowBannerAds();
	}


	public void HidePopup() {
		gameObject.SetActive(false);
		// Undoes the banner shown by either show method.
		engine.googleManager.HideBannerAds();
	}
	
	public override void ButtonClick(string what) {
		// Only ButtonThanks closes the popup; other button names are ignored.
		if(what == "ButtonThanks") {
			HidePopup();
			SoundManager.playAudio("sfxClick");
		}			
	}
}

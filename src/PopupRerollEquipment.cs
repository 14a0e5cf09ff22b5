/*
 * Rerolls an equipment's prefix and suffix for 20 diamonds and shows the result. ShowPopup opens
 * the popup, and RefreshPopup fills it from an equipment while storing it in thisEquipment, which
 * the reroll button then acts on. After each paid reroll the reroll button is locked for one
 * second, and Invoke of enableClick releases it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupRerollEquipment : ClickableGenericButton
{
	public Engine engine;
	public Equipment thisEquipment;
	/// <summary>
	/// Starts true. Only the reroll button checks it, so info and close still respond during the
	/// lock.
	/// </summary>
	private bool canClick = true;

	public Text TextTitle;
	public Text TextNama;
	public Text TextInfo;
	public Text TextReroll;
	public Text TextDiamond;

	public Image ImageBg;
	public Image ImageItem;
	public ParticleSystem ParticleEffect;

	public Text TextNotEnough;


	// Use this for initialization
	void Start ()
	{
		this.gameObject.SetActive (false);
		ParticleEffect.gameObject.SetActive (false);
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
		if (what == "ButtonReroll" && canClick == true) {
			// The diamonds are deducted before RefreshPopup, so the diamond text shows the new
			// balance. Without enough diamonds, a message appears and fades away while the diamond
			// count pulses.
			if (engine.pdb.playerDiamond >= 20) {
				engine.AddDiamond (-20);
				thisEquipment.RandomizePrefixSuffix ();
				RefreshPopup (thisEquipment);
				canClick = false;
				Invoke ("enableClick", 1);
				ImageItem.gameObject.FadeIn (0.5f);
				TextNama.gameObject.FadeIn (0.5f);
				TextInfo.gameObject.FadeIn (0.5f);
				ParticleEffect.gameObject.SetActive (true);
				ParticleEffect.Play ();
				// Attack and the equipment info popup are refreshed so they reflect the newly
				// rolled prefix and suffix.
				engine.pdb.CalculateNewAttack ();
				SoundManager.playAudio ("sfx_reroll");
				engine.popupEquipmentInfo.RefreshEquipmentInfo (false);
			} else {
				TextNotEnough.gameObject.SetActive (true);
				TextNotEnough.text = LanguageManager.GetStringUI ("Not enough diamonds");
				TextNotEnough.color = Color.white;
				TextNotEnough.gameObject.FadeTo (0f, 0.5f, 2f, null);
				TextDiamond.gameObject.ScaleRebound (1.1f, 0.5f, null);
			}
		} else if (what == "ButtonInfoReroll") {
			engine.popupInfoText.ShowPopup ("RE-ROLL EQUIPMENT", "RE-ROLL INFO");
		} else if (what == "ButtonClose") {
			HidePopup ();
		}
	}

	public void ShowPopup (Equipment what)
	{
		engine.TherePopup = true;
		this.transform.localPosition = new Vector3 (0, 0, 0);
		this.gameObject.SetActive (true);
		this.transform.localScale = new Vector3 (1.1f, 1.1f, 1.1f);
		this.gameObject.ScaleTo (1f, 0.1f, null);
		ParticleEffect.gameObject.SetActive (false);
		RefreshPopup (what);
	}

	public void RefreshPopup (Equipment what)
	{
		thisEquipment = what;
		TextTitle.text = LanguageManager.GetStringUI ("RE-ROLL EQUIPMENT");
		TextReroll.text = LanguageManager.GetStringUI ("RE-ROLL");
		TextNama.text = what.GetName ();
		TextNama.color = what.getRarityColor ();
		ImageBg.color = what.getRarityColor ();
		ImageItem.sprite = AssetManager.GetSprite ( what.SpriteName);
		string extraString = LanguageManager.GetStringUI ("Level") + " " + what.level;
		// A set line is added only for the blunt, sharp and pocket sets. Any other result adds
		// nothing.
		Equipment.enumWeaponSet weaponSet = what.getWeaponSet (engine.pdb);
		if (weaponSet == Equipment.enumWeaponSet.setBluntWeapon) {
			extraString += "\n" + LanguageManager.GetStringUI ("Blunt Weapon Set");
		} else if (weaponSet == Equipment.enumWeaponSet.setSharpWeapon) {
			extraString += "\n" + LanguageManager.GetStringUI ("Sharp Weapon Set");
		} else if (weaponSet == Equipment.enumWeaponSet.setPocketWeapon) {
			extraString += "\n" + LanguageManager.GetStringUI ("Pocket Weapon Set");
		}
		extraString += "\n" + what.getInfoString (false);
		TextInfo.text = extraString;
		TextDiamond.text = engine.pdb.playerDiamond.ToString ();

		// Hides any leftover not-enough message from an earlier failed reroll.
		TextNotEnough.gameObject.SetActive (false);
	}

	public void HidePopup ()
	{
		engine.TherePopup = false;
		this.gameObject.SetActive (false);
	}

	void enableClick ()
	{
		canClick = true;
	}
}

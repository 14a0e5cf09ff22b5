/*
 * Shows a popup where the player spends stored medal loot, either one medal at a time or all
 * remaining at once. ShowPopup resets the visuals, offers "open all" only when at least three are
 * stored, and arms canClick after half a second. Update then treats the next left mouse release
 * anywhere as an open. OpenMedal takes one from the count, draws and adds a medal, and shows it.
 * "Open another" hides that medal and re-arms clicking after 0.4 seconds. HidePopup clears the
 * engine's popup flag and may show the seven-medal tutorial.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupGetMedal : ClickableGenericButton {

	public Engine engine;
	public GameObject BlackScreenPopup;
	public GameObject TextTitle;
	public ParticleSystem ParticleOpen, ParticleNew;
	public GameObject ImageMedal;
	public GameObject BgMedal;
	public GameObject TextMedal;
	public GameObject ButtonOpenAnother;
	public GameObject TextOpenAnother;
	public GameObject ButtonClose;
	public GameObject TextClose;
	public GameObject ButtonOpenAll;
	public Text TextOpenAll;
	public Text TextRewardOpenAll; 
	public ParticleSystem ParticleOpenAll;
	/// <summary>
	/// Gates Update's click-to-open. It is false on show and after each open, and only becomes true
	/// through a delayed Invoke, so the release that opened the popup or pressed a button does not
	/// also open a medal.
	/// </summary>
	private bool canClick;

	void Start () {
		this.gameObject.SetActive(false);
	}
	
	void Update () {
		if (canClick) {
			// canClick is cleared before opening, so one release opens exactly one medal.
			if (Input.GetMouseButtonUp(0)) {
				canClick = false;
				OpenMedal();
			}
		}
		if (Input.GetKeyDown(KeyCode.Escape)) { HidePopup(); }
	}

	public void OpenMedal() {	//ButtonOpen on click and spawning 1st medal.
		// With no loot it returns before any particle, decrement or draw, so this path never takes
		// the count below zero.
		if (engine.pdb.playerMedalLoot <= 0) { return;}//Just a safety, should be impossible

		ParticleOpen.gameObject.SetActive(true);
		ParticleOpen.Play();

		// The count is lowered before the button text below reads it. With 3 stored, opening one
		// leaves 2 and the button reads "OPEN ANOTHER (2)".
		engine.pdb.playerMedalLoot--;

		Medal aMedal = engine.pdb.GetRandomMedalLoot();
		engine.AddMedal( aMedal );

		//Show medal name , description and it's image in popup
		ImageMedal.GetComponent<Image>().sprite = AssetManager.GetSprite( aMedal.imageName );
		BgMedal.SetActive(true);
		TextMedal.SetActive(true);
		TextMedal.GetComponent<Text>().text = LanguageManager.GetStringUI( aMedal.nama );

		//Animation
		BgMedal.ScaleRebound(1.2f,0.2f);
		TextMedal.ScaleRebound(1.2f,0.2f);

		// When the last stored medal is opened the count reaches 0, so the button is hidden and
		// only Close remains.
		if (engine.pdb.playerMedalLoot > 0) {
		 	ButtonOpenAnother.SetActive(true);
			ButtonOpenAnother.GetComponent<GenericButtonBehaviour>().SetButtonState(true);
			TextOpenAnother.GetComponent<Text>().text = LanguageManager.GetStringUI("OPEN ANOTHER")+" ("+engine.pdb.playerMedalLoot+")" ;
		} else {
			ButtonOpenAnother.SetActive(false);
		}
		// "Open all" is withdrawn once single opening has started.
		ButtonOpenAll.SetActive(false);
		SoundManager.playAudio ("sfx_openMedal");
	}

	public override void ButtonClick (string what)
	{
		if (what == "ButtonOpenAnother") {
			ButtonOpenAnother.GetComponent<GenericButtonBehaviour>().SetButtonState(false);
			TextMedal.SetActive(false);
			BgMedal.SetActive(false);
			// TimerHideButton runs 0.4 seconds later to empty the image and re-arm clicking for
			// the next open.
			Invoke("TimerHideButton",0.4f);
			ParticleNew.gameObject.SetActive(true);
			ParticleNew.Play();
		} else if (what == "ButtonClose") {
			HidePopup();
		} else if (what == "ButtonOpenAll") {

			//Show data button OPEN ALL make it unclickable
			TextTitle.gameObject.SetActive(false);
			ImageMedal.gameObject.SetActive(false);
			BgMedal.gameObject.SetActive(false);
			TextMedal.gameObject.SetActive(false);
			ButtonOpenAll.gameObject.SetActive(false);
			ButtonOpenAnother.gameObject.SetActive(false);
			TextRewardOpenAll.gameObject.SetActive(true);
			Dictionary<string,int> LootData = new Dictionary<string,int>();

			// The bound is read each pass but the count is not changed inside the loop, so it
			// draws exactly that many medals. For example, 5 stored gives 5 draws. The count is
			// zeroed afterwards.
			for (int i=0 ; i < engine.pdb.playerMedalLoot ; i++) {
				Medal aMedal = engine.pdb.GetRandomMedalLoot();
				engine.AddMedal( aMedal );

				// Draws are tallied by medal name, so two of A and one of B become two entries
				// with counts 2 and 1.
				if ( LootData.ContainsKey(aMedal.nama) ) {
					LootData[aMedal.nama]++;
				} else {
					LootData.Add(aMedal.nama,1);
				}
			}
			string newText = string.Empty;
			int counter = 0;
			foreach ( KeyValuePair<string,int> kvp in LootData ) {
				// The newline goes before every entry except the first, giving "A x2\nB x1" with
				// no trailing break.
				if (counter>0) { newText += "\n"; }
				counter++;
				newText += kvp.Key + " x" + kvp.Value;
			}

			TextRewardOpenAll.text = newText;
			engine.pdb.playerMedalLoot = 0;
			SoundManager.playAudio ("sfx_openMedal");
			ParticleOpenAll.Play();
		}
	}

	/// <summary>
	/// Called only by the delayed Invoke after "open another". It resets the image to the empty
	/// medal and re-arms canClick, so the next release opens the next medal.
	/// </summary>
	public void TimerHideButton() { //After open another clicked
		canClick=true;
		ImageMedal.GetComponent<Image>().sprite = AssetManager.GetSprite("medal/medal_empty" );
		ButtonOpenAnother.SetActive(false);
	}

	public void ShowPopup() {
		engine.TherePopup = true;
		transform.localPosition = new Vector3(0,0,0);
		this.gameObject.SetActive(true);
		BlackScreenPopup.transform.localPosition = new Vector3(0,0,0);
		BlackScreenPopup.gameObject.SetActive(true);

		canClick = false;
		
		TextTitle.GetComponent<Text>().text = LanguageManager.GetStringUI("OPEN MEDALS");

		ImageMedal.GetComponent<Image>().sprite = AssetManager.GetSprite("medal/medal_empty" );

		TextTitle.gameObject.SetActive(true);
		ImageMedal.gameObject.SetActive(true);
		
		ButtonOpenAnother.SetActive(false);
		TextMedal.SetActive(false);
		BgMedal.SetActive(false);

		ParticleNew.gameObject.SetActive(false);
		ParticleOpen.gameObject.SetActive(false);

		// The threshold is more than two, so 3 stored shows "OPEN ALL (3)" and 2 stored hides it.
		if (engine.pdb.playerMedalLoot > 2) {//open all need minimal 3 medallion
			ButtonOpenAll.SetActive(true);  
			TextOpenAll.text = LanguageManager.GetStringUI("OPEN ALL")+" ("+engine.pdb.playerMedalLoot+")" ;
		} else {
			ButtonOpenAll.SetActive(false);
		}
		
		TextRewardOpenAll.gameObject.SetActive(false);


		ButtonClose.GetComponent<GenericButtonBehaviour>().SetButtonState(true);
		ButtonClose.transform.localScale = new Vector3(1f,1f,1f);
		TextClose.GetComponent<Text>().text = LanguageManager.GetStringUI("CLOSE");
		ButtonOpenAnother.transform.localScale = new Vector3(1f,1f,1f);
		TextMedal.transform.localScale = new Vector3(1f,1f,1f);
		BgMedal.transform.localScale = new Vector3(1f,1f,1f);

		// Clicking is enabled after half a second, so the click that opened the popup cannot open
		// a medal.
		Invoke("enableClick",0.5f);

		engine.googleManager.ShowBannerAds();
	}

	public void enableClick() { 
		canClick=true;
	}

	public void HidePopup() {
		engine.TherePopup = false;
		this.gameObject.SetActive(false);
		BlackScreenPopup.gameObject.SetActive(false);

		engine.googleManager.HideBannerAds();

        // On close, the seven-medal tutorial appears while tutorial_7medals is false and the
        // player owns at least seven medals.
        if (!engine.pdb.tutorial_7medals && engine.pdb.ArrayMedal.Count >= 7)
        {
            engine.popupTutorial.ShowPopup("7_medal");
        }
	}

}

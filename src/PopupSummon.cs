/*
 * Offers up to three random guardian types the player does not own yet. The player highlights one,
 * and confirming subtracts the summon cost from rebirth tokens and adds that guardian. ShowPopup
 * builds chooseGuardian and hides ButtonChoose. ChooseGuardian turns a 1-based choice into the
 * 0-based index varSelected and reveals ButtonChoose, so the confirm button appears only after a
 * choice. The Guardian added on confirm is the same object created in ShowPopup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupSummon : ClickableGenericButton
{
	public Engine engine;
	public GameObject BlackScreenPopup;
	private bool canClick;

	public Text TextTitle;
	public Text TextGuardian;
	public Text TextChoose;

	public GameObject Choice_1;
	public GameObject Choice_2;
	public GameObject Choice_3;

	public GameObject SelectedGuardian;
	public GameObject ButtonChoose;

	/// <summary>
	/// A 0-based index into chooseGuardian, set only by ChooseGuardian.
	/// </summary>
	int varSelected;

	List<Guardian> chooseGuardian = new List<Guardian> ();

	public ParticleSystem thisParticle;

	// Use this for initialization
	void Start ()
	{
		this.gameObject.SetActive (false);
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
		} else if (what == "Choice_1") {
			ChooseGuardian (1);
			SoundManager.playAudio ("sfxSelect");
		} else if (what == "Choice_2") {
			ChooseGuardian (2);
			SoundManager.playAudio ("sfxSelect");
		} else if (what == "Choice_3") {
			ChooseGuardian (3);
			SoundManager.playAudio ("sfxSelect");
		} else if (what == "ButtonChoose") {
			
			// The cost comes from getCostSummonGuardian at the moment of confirming. Attack and
			// medal displays are refreshed because the new guardian joins ArrayGuardian.
			engine.pdb.playerRebirthToken -= engine.pdb.getCostSummonGuardian ();
			engine.pdb.ArrayGuardian.Add (chooseGuardian [varSelected]);
			engine.RefreshTabGuardian ();
			engine.pdb.CalculateNewAttack ();
			engine.RefreshAllMedalPrefab ();

			engine.googleManager.achievementIncrement ("ACHIEVEMENT_ID_3");
			engine.googleManager.achievementIncrement ("ACHIEVEMENT_ID_4");
			HidePopup ();
			SoundManager.playAudio ("sfx_openMedal");
		}
	}

	void ChooseGuardian (int what)
	{
		SelectedGuardian.SetActive (true);
		SelectedGuardian.transform.localScale = new Vector3 (1f, 1f, 1f);
		SelectedGuardian.ScaleTo (1f, 0.15f, null);
		ButtonChoose.gameObject.SetActive (true);

		string extraString = string.Empty;
		// Choices 1, 2 and 3 map to indices 0, 1 and 2. The highlight moves onto that choice, and
		// the description is read with argument 1.
		if (what == 1) {
			varSelected = 0;
			SelectedGuardian.transform.position = Choice_1.transform.position;
			extraString = chooseGuardian [0].getGuardianName ();
			extraString += "\n<color=#E3D5A9>" + chooseGuardian [0].getGuardianDesc (1) + "</color>";
		} else if (what == 2) {
			varSelected = 1;
			SelectedGuardian.transform.position = Choice_2.transform.position;
			extraString = chooseGuardian [1].getGuardianName ();
			extraString += "\n<color=#E3D5A9>" + chooseGuardian [1].getGuardianDesc (1) + "</color>";
		} else if (what == 3) {
			varSelected = 2;
			SelectedGuardian.transform.position = Choice_3.transform.position;
			extraString = chooseGuardian [2].getGuardianName ();
			extraString += "\n<color=#E3D5A9>" + chooseGuardian [2].getGuardianDesc (1) + "</color>";
		}
		TextGuardian.text = extraString;
	}


	public void ShowPopup ()
	{
		engine.TherePopup = true;
		thisParticle.Play ();
		this.transform.localPosition = new Vector3 (0, 0, 0);
		this.gameObject.SetActive (true);
		BlackScreenPopup.transform.localPosition = new Vector3 (0, 0, 0);
		BlackScreenPopup.gameObject.SetActive (true);

		this.transform.localScale = new Vector3 (1.1f, 1.1f, 1.1f);
		this.gameObject.ScaleTo (1f, 0.1f, null);

		TextTitle.text = LanguageManager.GetStringUI ("ChooseGuardian");
		SelectedGuardian.SetActive (false);
		ButtonChoose.gameObject.SetActive (false);
		TextGuardian.text = string.Empty;
		TextChoose.text = LanguageManager.GetStringUI ("SUMMON");

		chooseGuardian.Clear ();
		// Caps the number of offers at the free guardian slots. For example, if
		// Guardian.maxGuardian were 10 and 8 were owned, maxChoose would be 2.
		int maxChoose = Math.Min (3, Guardian.maxGuardian - engine.pdb.ArrayGuardian.Count);

		Debug.Log ("maxchoose = " + maxChoose);
		List<Guardian.EnumGuardianType> arrRandom = new List<Guardian.EnumGuardianType> ();
		// The candidates are enum values 0 up to maxGuardian - 1. A type is dropped if any owned
		// guardian already has it.
		for (int i = 0; i < Guardian.maxGuardian; i++) {
			Guardian.EnumGuardianType thisType = (Guardian.EnumGuardianType)i;
			bool available = true;
			foreach (Guardian guardian in  engine.pdb.ArrayGuardian) {
				if (guardian.guardianType == thisType) {
					available = false;
				}
			}
			if (available) {
				arrRandom.Add (thisType);
			}
		}

		arrRandom.Shuffle<Guardian.EnumGuardianType> ();
		// Takes the first three types after shuffling, or fewer if fewer are available.
		for (int i = 0; i < 3; i++)
		if (i < arrRandom.Count)
			chooseGuardian.Add (new Guardian (arrRandom [i]));

		// A maxChoose of 2 or 1 shows that many choices. Any other value, including 3, shows all
		// three and reads chooseGuardian[2].
		if (maxChoose == 2) {
			Choice_1.SetActive (true);
			Choice_2.SetActive (true);

			Choice_1.GetComponent<Image> ().sprite = AssetManager.GetSprite ( chooseGuardian [0].SpriteName);
			Choice_2.GetComponent<Image> ().sprite = AssetManager.GetSprite ( chooseGuardian [1].SpriteName);
			
			Choice_3.SetActive (false);
		} else if (maxChoose == 1) {
			Choice_1.SetActive (true);
			Choice_1.GetComponent<Image> ().sprite = AssetManager.GetSprite ( (chooseGuardian [0].SpriteName));
			Choice_2.SetActive (false);
			Choice_3.SetActive (false);
		} else {
			Choice_1.SetActive (true);
			Choice_2.SetActive (true);
			Choice_3.SetActive (true);

			Choice_1.GetComponent<Image> ().sprite = AssetManager.GetSprite ( chooseGuardian [0].SpriteName);
			Choice_2.GetComponent<Image> ().sprite = AssetManager.GetSprite ( chooseGuardian [1].SpriteName);
			Choice_3.GetComponent<Image> ().sprite = AssetManager.GetSprite (chooseGuardian [2].SpriteName);
		}
	}

	public void HidePopup ()
	{
		engine.TherePopup = false;
		this.gameObject.SetActive (false);
		BlackScreenPopup.gameObject.SetActive (false);
	}
}

/*
 * Lets the player start a 1, 4 or 8 hour crafting job. StartCrafting writes the start time, the
 * chosen hours and the shortened duration into engine.pdb, refreshes the equipment tab, closes the
 * popup and plays a particle and sound. ShowPopup and HidePopup also set engine.TherePopup and
 * toggle the banner ads.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupCraftingChoice : ClickableGenericButton {
	
	public Engine engine;
	new public Text TextTitle;

	public Text TextInfo;
	public Text TextHour1;
	public Text TextHour4;
	public Text TextHour8;

	// Use this for initialization
	void Start () {
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			HidePopup();
		}
	}

	public override void ButtonClick (string what)
	{
		if(what == "ButtonClose"){
			HidePopup();
		}
		else if(what == "ButtonHour1"){
			StartCrafting(1);
		}
		else if(what == "ButtonHour4"){
			StartCrafting(4);
		}
		else if(what == "ButtonHour8"){
			StartCrafting(8);
		}
	}

	private void StartCrafting(int whatHour){

		// The three pdb crafting fields are written together for each new job.
		engine.pdb.craftingTimeStart = Misc.GetCurrentSeconds();
		engine.pdb.craftingHour = whatHour;
		// Base duration: 4 hours give 4 * 3600 = 14400 seconds.
		int seconds = whatHour * 3600;

		float percentageReduceSeconds = 0;

		// equipment
		percentageReduceSeconds += engine.pdb.getEquipmentStats(Equipment.enumStatsSkill.CraftingTime) / 100f;

		// skill
		percentageReduceSeconds += engine.pdb.getSkillNumberAccumulative(Skill.SkillType.HighHeat) / 100f;

		Debug.Log("percentageReduce crafting time = " + percentageReduceSeconds);

		// The reduction is capped at 90%, so equipment and skill summing to 120% still leave a
		// tenth of the time.
		if(percentageReduceSeconds >= 0.9f){
			percentageReduceSeconds = 0.9f;
		}

		// Example: 4 hours with 15% from equipment and 10% from skill gives 0.25, so 14400 - 3600
		// = 10800 seconds. The int cast truncates the amount removed, so odd results round the
		// duration up.
		seconds -= (int)(seconds * percentageReduceSeconds);

		engine.pdb.craftingTimeMaximumSeconds = seconds;

		// The refresh runs after the pdb fields are set, so the tab reads the new crafting state.
		engine.RefreshTabEquipment();

		HidePopup();


		ParticleManager.Create("ParticleStartCraftingEquipment",engine.HolderProgressCrafting.transform.position);
		SoundManager.playAudio("sfxStartCrafting");

	}

	// ARTS
	public void ShowPopup(){
		engine.TherePopup = true;
		transform.localPosition = new Vector3(0,0,0);
		gameObject.SetActive(true);
		transform.localScale = new Vector3(1.1f,1.1f,1.1f);
		gameObject.ScaleTo(1,0.1f,null);

		TextTitle.text = LanguageManager.GetStringUI("CRAFTING");
		TextInfo.text = LanguageManager.GetStringUI("craftingInfo");
		TextHour1.text = LanguageManager.GetStringUI("1 Hour");
		TextHour4.text = LanguageManager.GetStringUI("4 Hour");
		TextHour8.text = LanguageManager.GetStringUI("8 Hour");


		engine.googleManager.ShowBannerAds();
	}

	
	public void HidePopup(){
		engine.TherePopup = false;
		gameObject.SetActive(false);

		engine.googleManager.HideBannerAds();
	}


}

/*
 * Builds a multiline stats sheet from PlayerDatabase getters each time ShowPopup runs, so the
 * values are a snapshot taken when it opens. Close or Escape hides it. The banner ad is shown and
 * hidden with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupMaidStats : ClickableGenericButton {

	public Engine engine;
	public Text TextTitle,TextStats;

	void Start () {
		this.gameObject.SetActive(false);
	}
	
	void Update () {

		if (Input.GetKeyDown(KeyCode.Escape)) { HidePopup(); }
	}

	public override void ButtonClick (string what)
	{
		if (what=="ButtonClose") {
			HidePopup();
		}
	}

	public void ShowPopup() {

		transform.localPosition = new Vector3(0,0,0);
		this.gameObject.SetActive(true);

		transform.localScale = new Vector3(1.1f,1.1f,1.1f);
		this.gameObject.ScaleTo(1f,0.1f);

		TextTitle.text = LanguageManager.GetStringUI("MAID STATS");
		PlayerDatabase pdb = engine.pdb;

		double_evrac attack = pdb.getPlayerDamage();
		string textStats = LanguageManager.GetStringUI("ATK") + " : " + attack.print();

		// The speed fraction is multiplied by 100 to show a percentage.
		textStats += "\n"+LanguageManager.GetStringUI("Attack Speed") +" : " + (pdb.getPercentageAttackSpeed(engine)*100f)+"%" ;

		float attackCooldown =  pdb.getPlayerAttackSpeed(engine);
		// Average DPS is attack divided by cooldown. For example, attack 100 with a 0.5 cooldown
		// gives 200.
		double_evrac AvgDps = attack / attackCooldown;
		textStats += "\n"+LanguageManager.GetStringUI("Average DPS") +" : " + (AvgDps).print();

		// The stored chance is divided by 10 for display, so 250 shows as 25%.
		float fcc =  (pdb.getPlayerCriticalChance()/10f);
		textStats += "\n"+LanguageManager.GetStringUI("Critical Chance") +" : " + fcc+"%";

		textStats += "\n"+LanguageManager.GetStringUI("Critical Damage") +" : x" + pdb.getPlayerCriticalDamage().ToString();

		textStats += "\n"+LanguageManager.GetStringUI("Monster Gold") +" : " + (pdb.getMonsterGoldPlus()*100f).ToString()+"%";

		int tcc =  pdb.getTreasureChestChance();
		textStats += "\n"+LanguageManager.GetStringUI("Treasure Chest rate") +" : +" + tcc+"%";
		textStats += "\n"+LanguageManager.GetStringUI("Treasure Chest Gold") +" : +" + (pdb.getTreasureChestGoldPlus()*100f).ToString()+"%";

		textStats += "\n"+LanguageManager.GetStringUI("Boss Timer") +" : " + pdb.getBossTimer() + " seconds";

		// The stored value is divided by 100, so 500 shows as 5%.
		float fcf =  (pdb.getFortunaChance()/100f);
		textStats += "\n"+LanguageManager.GetStringUI("Chance to get 10x Gold") +" : " + fcf+"%";

		// The multiplier is shown as a bonus, so 1.25 becomes +25%.
		float OfflineBonus = (pdb.getOfflineGoldBonus()-1f)*100f;
		textStats += "\n"+LanguageManager.GetStringUI("Offline Gold") +" : +" + (OfflineBonus).ToString()+"%";
		
		//bottom
		textStats += "\n\n"+LanguageManager.GetStringUI("Monster Killed") +" : " + pdb.achievementBeatEnemies.ToString("N0");
		textStats += "\n"+LanguageManager.GetStringUI("Boss Killed") +" : " + pdb.achievementBeatBosses.ToString("N0");
		textStats += "\n"+LanguageManager.GetStringUI("Highest Stage") +" : " + pdb.achievementHighestStage.ToString("N0");
		textStats += "\n"+LanguageManager.GetStringUI("Equipment Crafted") +" : " + pdb.achievementEquipmentCrafted.ToString("N0");
		textStats += "\n"+LanguageManager.GetStringUI("JobDone") +" : " + pdb.achievementJobFinish.ToString("N0");
		textStats += "\n"+LanguageManager.GetStringUI("Rebirth Times") +" : " + pdb.rebirthCounter.ToString("N0");

		TextStats.text = textStats;
		
		engine.googleManager.ShowBannerAds();
	}
	
	public void HidePopup() {
		
		this.gameObject.SetActive(false);

		engine.googleManager.HideBannerAds();
	}

}

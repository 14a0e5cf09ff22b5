using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Host")]
public class AchievementTests
{
	static Engine NewEngine()
	{
		Engine engine = new GameObject("Engine").AddComponent<Engine>();
		engine.pdb = new PlayerDatabase();
		engine.popupAchievementClear = new GameObject("PopupAchievementClear").AddComponent<PopupAchievementClear>();
		return engine;
	}

	[Fact]
	public void NewGameHasOneRowPerEnumValueWithRisingGoals()
	{
		PlayerDatabase pdb = new PlayerDatabase();
		Array all = Enum.GetValues(typeof(Achievement.enumAchievement));
		Assert.Equal(93, all.Length);
		Assert.Equal(93, pdb.ArrayAchievement.Count);
		Achievement previous = null;
		foreach (Achievement.enumAchievement e in all)
		{
			Achievement a = pdb.getAchievement(e);
			Assert.Equal(e.ToString(), a.nama);
			Assert.False(a.cleared);
			Assert.True(a.diamondReward > 0);
			// Within a counter each goal is above the one before.
			if (previous != null && previous.numberUsedAchievement == a.numberUsedAchievement)
				Assert.True(a.goalNumber > previous.goalNumber, a.nama);
			previous = a;
		}
		foreach (Achievement.enumNumberUsed counter in Enum.GetValues(typeof(Achievement.enumNumberUsed)))
			Assert.Contains(pdb.ArrayAchievement, a => a.numberUsedAchievement == counter);
	}

	[Fact]
	public void ReachedGoalsClearOnceGiveDiamondsAndUnlockTheTab()
	{
		Engine engine = NewEngine();
		PlayerDatabase pdb = engine.pdb;

		pdb.TryClearAchievement(Achievement.enumNumberUsed.achievementBeatEnemies, 99, engine);
		Assert.Equal(0, pdb.playerDiamond);
		Assert.False(pdb.hasUnlockedAchievements);

		// 100 enemies clears the first goal only: +5.
		pdb.TryClearAchievement(Achievement.enumNumberUsed.achievementBeatEnemies, 100, engine);
		Assert.True(pdb.getAchievement(Achievement.enumAchievement.BeatEnemies1).cleared);
		Assert.False(pdb.getAchievement(Achievement.enumAchievement.BeatEnemies2).cleared);
		Assert.Equal(5, pdb.playerDiamond);
		Assert.True(pdb.hasUnlockedAchievements);
		Assert.True(engine.popupAchievementClear.gameObject.activeSelf);
		Assert.Equal("+5", engine.popupAchievementClear.TextReward.text);

		// Again: nothing more.
		pdb.TryClearAchievement(Achievement.enumNumberUsed.achievementBeatEnemies, 100, engine);
		Assert.Equal(5, pdb.playerDiamond);

		// 1,000 clears the next two at once (+10 +15); other counters stay as they are.
		pdb.TryClearAchievement(Achievement.enumNumberUsed.achievementBeatEnemies, (double_evrac)1000, engine);
		Assert.Equal(30, pdb.playerDiamond);
		Assert.Equal(3, pdb.ArrayAchievement.FindAll(a => a.cleared).Count);
		Assert.False(pdb.getAchievement(Achievement.enumAchievement.BeatBosses1).cleared);
	}

	[Fact]
	public void AClearInPlayShowsTheToastAndOpensTheTabOf93Icons()
	{
		using GameHost game = new GameHost();
		game.Run("seed 1\nwait 1\nclick PopupTutorial/ButtonLeft\nwait 1\ntap\nwait 0.5");
		Engine engine = game.Engine;
		PlayerDatabase pdb = engine.pdb;
		pdb.tutorial_upgrade = true;
		pdb.tutorial_use_skill = true;
		pdb.tutorial_rebirth = true;
		pdb.tutorial_7medals = true;
		game.Run("click ButtonTabAchievement");
		Assert.Equal(LanguageManager.GetStringUI("AchievementLockedText"), game.Text("PopupFeatureLocked/TextInfo"));

		// Fifty medals at once: each medal count reached clears, the toast shows the last.
		game.Run("wait 0.6\ntap\nkey T\nwait 0.5\nclick ButtonGetMedal\nclick PopupGetMedal/ButtonOpenAll\nclick PopupGetMedal/ButtonClose\nwait 0.5");
		List<Achievement> cleared = pdb.ArrayAchievement.FindAll(a => a.cleared);
		Assert.NotEmpty(cleared);
		Assert.All(cleared, a => Assert.Equal(Achievement.enumNumberUsed.achievementHaveMedal, a.numberUsedAchievement));
		Assert.Equal(cleared.ConvertAll(a => a.diamondReward).Sum(), pdb.playerDiamond);
		Achievement last = cleared[cleared.Count - 1];
		Assert.Equal(LanguageManager.GetStringUI(last.nama) + "\n" + LanguageManager.GetStringUI(last.nama + " Desc"), game.Text("PopupAchievementClear/TextNamaAchievement"));
		Assert.Equal("+" + last.diamondReward, game.Text("PopupAchievementClear/TextReward"));
		game.Run("wait 3.7");
		Assert.False(engine.popupAchievementClear.gameObject.activeSelf);

		game.Run("click ButtonTabAchievement");
		Assert.Equal(93, engine.ContentAchievement.transform.childCount);
		for (int i = 0; i < 93; i++)
		{
			Assert.Equal(pdb.ArrayAchievement[i].cleared ? 1f : 0.65f, engine.arrayPrefabAchievement[i].GetComponent<UnityEngine.UI.Image>().color.a);
		}

		// The first icon: no boss beaten yet.
		game.Run("click PrefabAchievement(Clone)");
		Assert.Equal("???", game.Text("PopupAchievement/TextTitle"));
		Assert.Equal(LanguageManager.GetStringUI("BeatBosses1 Desc"), game.Text("PopupAchievement/TextInfo"));
		Assert.Equal("0 / 10", game.Text("PopupAchievement/TextProgress"));
		game.Run("click PopupAchievement/ButtonClose");
		Assert.False(game.Find("PopupAchievement").activeSelf);

		engine.arrayPrefabAchievement[(int)last.achievementType].ButtonClick("");
		Assert.Equal(LanguageManager.GetStringUI(last.nama), game.Text("PopupAchievement/TextTitle"));
		Assert.Equal(LanguageManager.GetStringUI("Completed!"), game.Text("PopupAchievement/TextProgress"));
		// Gold collected so far, out of 1,000.
		engine.arrayPrefabAchievement[(int)Achievement.enumAchievement.CollectGold1].ButtonClick("");
		Assert.Equal(pdb.achievementCollectGold.printThousand() + " / 1,000", game.Text("PopupAchievement/TextProgress"));
	}
}

/*
 * Checks that achievement goals pay their diamond reward only once, unlock the achievement tab and
 * raise the clear popup, and that the tab lists one icon per goal, drawn and described by its
 * cleared state. The first test calls PlayerDatabase.TryClearAchievement directly on a host at its
 * first frame, feeding counter values. The second plays a session through GameHost.Run scripts and
 * reads texts back by object path. Both are in the "Host" collection, so xUnit runs them one at a
 * time with the other host tests.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

[Collection("Host")]
public class AchievementTests
{
	[Fact]
	public void ReachedGoalsClearOnceGiveDiamondsAndUnlockTheTab()
	{
		using GameHost game = GameHost.FirstFrame();
		Engine engine = game.Engine;
		PlayerDatabase pdb = engine.pdb;

		// A count of 99 falls one short of the first BeatEnemies goal, so nothing is paid and the
		// tab stays locked.
		pdb.TryClearAchievement(Achievement.enumNumberUsed.achievementBeatEnemies, 99, engine);
		Assert.Equal(0, pdb.playerDiamond);
		Assert.False(pdb.hasUnlockedAchievements);

		// 100 enemies clears the first goal only: +5.
		pdb.TryClearAchievement(Achievement.enumNumberUsed.achievementBeatEnemies, 100, engine);
		Assert.True(pdb.getAchievement(Achievement.enumAchievement.BeatEnemies1).cleared);
		Assert.False(pdb.getAchievement(Achievement.enumAchievement.BeatEnemies2).cleared);
		Assert.Equal(5, pdb.playerDiamond);
		Assert.True(pdb.hasUnlockedAchievements);
		Assert.True(engine.popupAchievementClear.gameObject.activeInHierarchy);
		Assert.Equal("+5", engine.popupAchievementClear.TextReward.text);

		// Again: nothing more.
		pdb.TryClearAchievement(Achievement.enumNumberUsed.achievementBeatEnemies, 100, engine);
		Assert.Equal(5, pdb.playerDiamond);

		// 1,000 clears the next two at once (+10 +15); other counters stay as they are.
		pdb.TryClearAchievement(Achievement.enumNumberUsed.achievementBeatEnemies, 1000, engine);
		// The two newly reached goals pay 10 and 15, so the total is 5 + 10 + 15 = 30.
		Assert.Equal(30, pdb.playerDiamond);
		// Exactly three goals are cleared across all counters, so only the BeatEnemies goals
		// moved.
		Assert.Equal(3, pdb.ArrayAchievement.FindAll(a => a.cleared).Count);
		Assert.False(pdb.getAchievement(Achievement.enumAchievement.BeatBosses1).cleared);
	}

	[Fact]
	public void AClearInPlayShowsTheToastAndOpensTheTabOf93Icons()
	{
		using GameHost game = GameHost.Playing();
		Engine engine = game.Engine;
		PlayerDatabase pdb = engine.pdb;
		// With no goal cleared yet, the tab click opens the feature-locked popup instead of the
		// tab.
		game.Run("click ButtonTabAchievement");
		Assert.Equal(LanguageManager.GetStringUI("AchievementLockedText"), game.Text("PopupFeatureLocked/TextInfo"));

		// Fifty medals at once: each medal count reached clears, the toast shows the last.
		game.Run("wait 0.6\ntap\nkey T\nwait 0.5\nclick ButtonGetMedal\nclick PopupGetMedal/ButtonOpenAll\nclick PopupGetMedal/ButtonClose\nwait 0.5");
		List<Achievement> cleared = pdb.ArrayAchievement.FindAll(a => a.cleared);
		Assert.NotEmpty(cleared);
		// Only medal-count goals can clear here, so the diamonds must equal the sum of their
		// rewards.
		Assert.All(cleared, a => Assert.Equal(Achievement.enumNumberUsed.achievementHaveMedal, a.numberUsedAchievement));
		Assert.Equal(cleared.ConvertAll(a => a.diamondReward).Sum(), pdb.playerDiamond);
		// The test treats the last cleared goal in list order as the one the toast shows.
		Achievement last = cleared[cleared.Count - 1];
		Assert.Equal(LanguageManager.GetStringUI(last.nama) + "\n" + LanguageManager.GetStringUI(last.nama + " Desc"), game.Text("PopupAchievementClear/TextNamaAchievement"));
		Assert.Equal("+" + last.diamondReward, game.Text("PopupAchievementClear/TextReward"));

		// The first clear unlocked the tab, so the same click now opens it.
		game.Run("click ButtonTabAchievement");
		Assert.Equal(93, engine.ContentAchievement.transform.childCount);
		for (int i = 0; i < 93; i++)
		{
			// Cleared icons are fully opaque and uncleared ones are drawn at alpha 0.65, in the
			// same order as ArrayAchievement.
			Assert.Equal(pdb.ArrayAchievement[i].cleared ? 1f : 0.65f, engine.arrayPrefabAchievement[i].GetComponent<UnityEngine.UI.Image>().color.a);
		}

		// The first icon: no boss beaten yet.
		game.Run("click PrefabAchievement(Clone)");
		// An uncleared goal hides its title as "???" but still shows its description and a "count
		// / goal" progress line.
		Assert.Equal("???", game.Text("PopupAchievement/TextTitle"));
		Assert.Equal(LanguageManager.GetStringUI("BeatBosses1 Desc"), game.Text("PopupAchievement/TextInfo"));
		Assert.Equal("0 / 10", game.Text("PopupAchievement/TextProgress"));
		game.Run("click PopupAchievement/ButtonClose");
		Assert.False(game.Find("PopupAchievement").activeInHierarchy);

		// The icon list is indexed by achievementType, so this opens the detail popup of the last
		// cleared goal, which shows "Completed!" instead of progress.
		engine.arrayPrefabAchievement[(int)last.achievementType].ButtonClick("");
		Assert.Equal(LanguageManager.GetStringUI(last.nama), game.Text("PopupAchievement/TextTitle"));
		Assert.Equal(LanguageManager.GetStringUI("Completed!"), game.Text("PopupAchievement/TextProgress"));
	}
}

using System;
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
}

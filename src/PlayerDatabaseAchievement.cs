using System.Collections.Generic;

public partial class PlayerDatabase
{
	public List<Achievement> ArrayAchievement = NewArrayAchievement();
	/// <summary>
	/// The achievement tab stays locked until the first achievement is cleared.
	/// </summary>
	public bool hasUnlockedAchievements = false;

	static List<Achievement> NewArrayAchievement()
	{
		List<Achievement> temp = new List<Achievement>();
		int count = System.Enum.GetValues(typeof(Achievement.enumAchievement)).Length;
		for(int i = 0; i < count; i++)
		{
			temp.Add(new Achievement((Achievement.enumAchievement)i));
		}
		return temp;
	}

	public Achievement getAchievement(Achievement.enumAchievement what)
	{
		foreach(Achievement a in ArrayAchievement)
		{
			if(a.achievementType == what)
				return a;
		}
		return null;
	}

	/// <summary>
	/// Clears, once each, every achievement of this counter whose goal number has reached: its
	/// diamonds are added and its toast shown (a later one in the same call replaces the toast).
	/// </summary>
	public void TryClearAchievement(Achievement.enumNumberUsed counter, double_evrac number, Engine engine)
	{
		bool anyCleared = false;
		foreach(Achievement a in ArrayAchievement)
		{
			if(!a.cleared && a.numberUsedAchievement == counter && number >= a.goalNumber)
			{
				a.cleared = true;
				anyCleared = true;
				engine.AddDiamond(a.diamondReward);
				engine.popupAchievementClear.ShowPopup(a);
			}
		}
		if(anyCleared)
		{
			if(!hasUnlockedAchievements)
			{
				hasUnlockedAchievements = true;
				engine.RefreshBottomTab();
			}
			engine.RefreshTabAchievement();
		}
	}
}

using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Host")]
public class UiTests
{
	[Fact]
	public void DisabledButtonIgnoresClicksAndTweenCallbacksRunOnceAtTheEnd()
	{
		using GameHost game = GameHost.Playing();
		PlayerDatabase pdb = game.Engine.pdb;

		// One token opens the guardian tab but does not cover the summon: the button is off.
		pdb.playerRebirthToken = 1;
		game.Run("click ButtonTabGuardian\nwait 0.1\nclick ButtonSummon\nwait 0.1");
		Assert.False(game.Find("PopupSummon").activeInHierarchy);
		pdb.playerRebirthToken = 10;
		game.Engine.RefreshTabGuardian();
		game.Run("click ButtonSummon\nwait 0.1");
		Assert.True(game.Find("PopupSummon").activeInHierarchy);

		// A tween on a scene object runs its callback once, when it ends.
		int calls = 0;
		GameObject hero = game.Find("Hero");
		hero.MoveTo(new Vector2(0, 5), 0.5f, 0.25f, () => calls++);
		game.Run("wait 0.5");
		Assert.Equal(0, calls);
		game.Run("wait 0.3");
		Assert.Equal(1, calls);
		Assert.Equal(5f, hero.transform.localPosition.y);
		game.Run("wait 1");
		Assert.Equal(1, calls);
	}

	static string Sprite(GameHost game, string path)
	{
		return game.Find(path).GetComponent<Image>().sprite.name;
	}

	[Fact]
	public void LockedTabShowsTheNoticeAndKeepsThePage()
	{
		using GameHost game = GameHost.Playing();

		// Side jobs open at stage 15: the notice shows and the medal page stays.
		game.Run("click ButtonTabJob\nwait 0.2");
		Assert.True(game.Find("PopupFeatureLocked").activeInHierarchy);
		Assert.EndsWith("15", game.Text("PopupFeatureLocked/TextInfo"));
		Assert.True(game.Find("TabMedal").activeInHierarchy);
		Assert.False(game.Find("TabJob").activeInHierarchy);
		Assert.Equal("UI/tab_medal_selected", Sprite(game, "ButtonTabMedal"));
		Assert.Equal("UI/tab_job", Sprite(game, "ButtonTabJob"));

		// A tap in the first half second leaves it; a later one closes it.
		game.Run("tap\nwait 0.2");
		Assert.True(game.Find("PopupFeatureLocked").activeInHierarchy);
		game.Run("wait 0.2\ntap\nwait 0.1");
		Assert.False(game.Find("PopupFeatureLocked").activeInHierarchy);

		// An open tab shows its page and lights its button.
		game.Run("click ButtonTabShop");
		Assert.True(game.Find("TabShop").activeInHierarchy);
		Assert.False(game.Find("TabMedal").activeInHierarchy);
		Assert.Equal("UI/tab_shop_selected", Sprite(game, "ButtonTabShop"));
		Assert.Equal("UI/tab_medal", Sprite(game, "ButtonTabMedal"));
	}

	[Fact]
	public void MissingLanguageKeyFallsBackToTheKey()
	{
		Assert.Equal("NoSuchKey 42", LanguageManager.GetStringUI("NoSuchKey 42"));
		// A key listed in Resources/English.txt gets its text.
		Assert.NotEqual("QuitNotification", LanguageManager.GetStringUI("QuitNotification"));
	}
}

using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Host")]
public class UiTests
{
	class ClickCounter : ClickableGenericButton
	{
		public int clicks;
		public string last;

		public override void ButtonClick(string what)
		{
			clicks++;
			last = what;
		}
	}

	[Fact]
	public void DisabledButtonIgnoresClicks()
	{
		Host.Reset();
		GameObject holder = new GameObject("Holder");
		ClickCounter counter = holder.AddComponent<ClickCounter>();
		GameObject button = new GameObject("ButtonUpgrade");
		GenericButtonBehaviour behaviour = button.AddComponent<GenericButtonBehaviour>();
		behaviour.clickable = counter;

		Host.PointerDown(button);
		Assert.Equal(1, counter.clicks);
		Assert.Equal("ButtonUpgrade", counter.last);

		behaviour.SetButtonState(false);
		Host.PointerDown(button);
		Host.PointerUp(button);
		Assert.Equal(1, counter.clicks);

		behaviour.SetButtonState(true);
		behaviour.clickOnMouseUp = true;
		Host.PointerDown(button);
		Assert.Equal(1, counter.clicks);
		Host.PointerUp(button);
		Assert.Equal(2, counter.clicks);
	}

	[Fact]
	public void TweenCallbackRunsOnceAtTheEnd()
	{
		Host.Reset();
		GameObject obj = new GameObject("PrefabFloatingText");
		Text text = obj.AddComponent<Text>();
		int calls = 0;

		// No TweenManager in the scene: the first call makes one.
		obj.MoveTo(new Vector2(0, 50), 0.5f);
		obj.FadeTo(0f, 0.5f, 0.25f, () => calls++);

		Host.Wait(0.5f);
		Assert.Equal(0, calls);
		Assert.True(text.color.a > 0f && text.color.a < 1f);

		Host.Wait(0.3f);
		Assert.Equal(1, calls);
		Assert.Equal(0f, text.color.a);
		Assert.Equal(50f, obj.transform.localPosition.y);

		Host.Wait(1f);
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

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

	[Fact]
	public void MissingLanguageKeyFallsBackToTheKey()
	{
		Assert.Equal("NoSuchKey 42", LanguageManager.GetStringUI("NoSuchKey 42"));
		// A key listed in Resources/English.txt gets its text.
		Assert.NotEqual("QuitNotification", LanguageManager.GetStringUI("QuitNotification"));
	}
}

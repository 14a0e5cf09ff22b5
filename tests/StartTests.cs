/*
 * A new game in its own save folder shows the loading popup at 0.1 s and by 1.1 s has hidden it,
 * showing the first tutorial's Dog and Cat choice with gold, diamonds and level at their starting
 * values.
 */
using System.Collections.Generic;
using Xunit;

[Collection("Host")]
public class StartTests
{
	[Fact]
	public void NewGameReachesTheFirstTutorial()
	{
		using GameHost game = new GameHost();
		game.Run("wait 0.1");
		Assert.True(game.Find("popupLoading").activeInHierarchy);

		game.Run("wait 1");
		List<string> screen = game.Screen();
		Assert.False(game.Find("popupLoading").activeInHierarchy);
		Assert.Contains("PopupTutorial/ButtonRight/TextRight: Dog", screen);
		Assert.Contains("PopupTutorial/ButtonLeft/TextLeft: Cat", screen);
		Assert.Contains("Engine/TextGold: 0", screen);
		Assert.Contains("Engine/TextDiamond: 0", screen);
		Assert.Contains("Engine/TextLevel_1: 1", screen);
	}
}

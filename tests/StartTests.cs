/*
 * Checks that the menu scene opens on the main menu and moves on to the episode menu, and that
 * gameplay opens on level one's intro tutorial without logging errors.
 */
using Xunit;

public class StartTests {
	[Fact]
	public void MenusStartOnTheMainMenuAndMoveToTheNext() {
		string screen = Play.Start(0, "show");
		Assert.Contains("MainMenu", screen);
		Assert.DoesNotContain("EpisodeMenu", screen);
		screen = Play.Run("send MenuManager SwitchNextMenu\nshow");
		Assert.Contains("EpisodeMenu", screen);
		Assert.DoesNotContain("MainMenu", screen);
	}

	[Fact]
	public void GameplayShowsTheLevelOneIntroWithoutErrors() {
		string screen = Play.Start(1, "wait 3\nshow");
		Assert.Contains("state GAMEPLAY", screen);
		Assert.Contains("TutorialLabel1", screen);
		Assert.Empty(UnityEngine.Host.Errors);
	}
}

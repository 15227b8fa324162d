using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, through the host's scenes and commands.
/// </summary>
public class JobTests {

	[Fact]
	public void LoadingScreenOpensTheMainMenuAfterOneAndAHalfSeconds() {
		Play play = new Play();
		play.Host.Wait(1.4f);
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		play.Host.Wait(0.2f);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		Assert.NotNull(Play.Find("Sound"));
		Assert.NotNull(Play.Find("Play"));
		Assert.NotNull(Play.Find("RateUs"));
	}
}

// One short test a job of the design, played through the host's scene with the host's commands.
using UnityEngine;
using Xunit;

public class JobTests {
	[Fact]
	public void LaunchSchedulesTheReminderAndShowsTheMainMenu() => Fresh.Run(() => {
		Play play = new Play().Do("wait 2", "show");
		Assert.Contains("[notification] scheduled in 86399 s", play.Text);
		Assert.Contains("[Chartboost] interstitial ad shown", play.Text);
		Assert.Matches("MainMenu: .*circle", play.Text);
		Assert.Equal("50", PlayerPrefs.GetInt("SaveHeroPrice").ToString());
		// The first-play pulse is for the first flight only.
		play.Do("tap PlayButton", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("FirstPlay"));
	});
}

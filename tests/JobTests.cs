// One short test a job of the design, played through the host's scene with the host's commands.
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests {
	[Fact]
	public void LaunchSchedulesTheReminderAndShowsTheMainMenu() => Fresh.Run(() => {
		Play play = new Play().Do("wait 2", "show");
		Assert.Contains("[notification] scheduled in 86399 s", play.Text);
		Assert.Contains("[Chartboost] interstitial ad shown", play.Text);
		Assert.Matches("MainMenu: .*\"Hold the turbo button to fly faster.\".*circle", play.Text);
		Assert.Equal("50", PlayerPrefs.GetInt("SaveHeroPrice").ToString());
		// Behind the menu a plane flies across (a new one every 4.5 s, the first at launch).
		play.Do("wait 2.6");
		Transform plane = Object.FindObjectsOfType<PlaneAnimation>().Last().transform;
		Vector3 at = plane.position;
		play.Do("wait 0.1");
		Assert.NotEqual(at, plane.position);
		// The next main menu shows the next tip.
		play.Do("tap ProfileButton", "wait 1", "tap BackButton", "wait 1", "show");
		Assert.Matches("MainMenu\\(Clone\\): .*\"Fly through loops to build a combo.\"", play.Text);
		// The first-play pulse is for the first flight only.
		play.Do("tap PlayButton", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("FirstPlay"));
	});

	[Fact]
	public void LaunchWithSoundOffPlaysNoMusic() => Fresh.Run(() => {
		PlayerPrefs.SetInt("Sound", 0);
		new Play().Do("wait 2");
		Assert.False(Object.FindObjectsOfType<AudioSource>().Single(s => s.clip.name == "music").isPlaying);
	});
}

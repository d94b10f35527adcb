/*
 * Tests the wheel mini-game. WheelGameList writes a three-entry wheel_game_list.json whose data
 * string holds underscore-separated settings and whose time string holds underscore-separated
 * steps of ampersand-separated numbers. Balls counts active children by name, so a test can see
 * which balls are waiting, stuck to the ring or being shown as targets. The static WheelGame
 * fields are read directly, and one test resets the static entry counter by reflection.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// wheel mini-game
public class WheelTests : Game
{
	// The second entry takes nextTime when given; each Play loads the next entry.
	void WheelGameList(string data, string time, string nextTime = null)
	{
		var entry = "{\"id\":1,\"data\":\"" + data + "\",\"time\":\"" + time + "\"}";
		// Without nextTime, all three entries are identical.
		var next = nextTime == null ? entry : entry.Replace(time, nextTime);
		File.WriteAllText(Path.Combine(this.data, "wheel_game_list.json"), "{\"wheel_game_list\":[" + entry + "," + next + "," + entry + "]}");
	}

	/// <summary>
	/// Only active children count, so hidden balls are left out.
	/// </summary>
	static int Balls(string parent, string name = "Ball(Clone)")
	{
		var transform = GameObject.Find(parent).transform;
		int count = 0;
		for (int i = 0; i < transform.childCount; i++) {
			count += transform.GetChild(i).gameObject.activeSelf && transform.GetChild(i).name == name ? 1 : 0;
		}
		return count;
	}

	[Fact]
	public void AShotBallSticksOnTheWheelAndSlowLastsSlowTime()
	{
		WheelGameList("800_50_22_2_10_5_0.1_5_35_35_30_30_165", "50&4&-1");
		var output = Play("Wheel", "wait 0.5", "click Play", "wait 0.3", "click Shoot", "wait 0.5");
		Assert.Contains("Success", output);
		Assert.Equal(1, Balls("TargetRing"));
		// One of the ten balls was shot and stuck, leaving 9 waiting.
		Assert.Equal(9, Balls("WheelGame"));
		Assert.True(Find<WheelManager>("Wheel").rotationPower > 0f);
		Play(null, "click Slow", "wait 4");
		Assert.Equal(0.1f, Time.timeScale);
		Play(null, "wait 1.1");
		// Slow (0.1 from the data) still holds after 4 seconds but has ended by 5.1 seconds.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ServerDecimalsReadTheSameOnADeviceWithADecimalComma()
	{
		var culture = CultureInfo.CurrentCulture;
		// Under de-DE a culture-aware parse reads "0.1" as 1, because the dot is a group separator
		// there. So getting 0.1 shows the data is read the same on any culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try {
			WheelGameList("800_50_22_2_10_5_0.1_5_35_35_30_30_165", "50&4&-1");
			Play("Wheel", "wait 0.5", "click Play", "wait 0.1", "click Slow", "wait 0.1");
			Assert.Equal(0.1f, Time.timeScale);
		} finally {
			// Tests share the process, so the culture must be restored even if an assertion fails.
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void AMissStopsTheWheelAndReStartRefills()
	{
		WheelGameList("800_50_22_2_10_5_0.1_5_35_35_30_30_165", "50&4&-1");
		// Shooting 0.1 seconds after Play instead of 0.3 makes the ball miss.
		var output = Play("Wheel", "wait 0.5", "click Play", "wait 0.1", "click Shoot", "wait 0.5");
		Assert.Contains("Miss", output);
		Assert.Equal(0f, Find<WheelManager>("Wheel").rotationPower);
		Assert.Equal(CatManager.MotionType.GiveUp, Find<CatManager>("Hamster").motionType);
		// After a miss, Shoot prints nothing until ReStart.
		Assert.DoesNotContain("Shoot", Play(null, "click Shoot"));
		Play(null, "click ReStart", "wait 0.5");
		Assert.Equal(10, Balls("WheelGame"));
		Assert.Equal(CatManager.MotionType.Wheel, Find<CatManager>("Hamster").motionType);
		Assert.True(Find<WheelManager>("Wheel").rotationPower > 0f);
	}

	[Fact]
	public void EmptyFieldsKeepTheirValueAndShortStepsAreDropped()
	{
		// Preset so the empty third field can be seen to keep it.
		WheelGame.WheelAddRotaionPowerDefault = 22f;
		WheelGameList("900_50__3", "60&4&-1_90&2__70");
		Play("Wheel", "wait 0.5", "click Play", "wait 0.1");
		Assert.Equal(900f, WheelGame.PlayerSpeed);
		Assert.Equal(22f, WheelGame.WheelAddRotaionPowerDefault);
		Assert.Equal(3, WheelGame.TargetNum);
		Play(null, "wait 4.5");
		// Only 60&4&-1 has all three parts; the other steps are dropped, so 60 still applies after
		// its 4 seconds.
		Assert.Equal(60f, WheelGame.WheelMinPower);
	}

	[Fact]
	public void PlayingAgainRestartsInsteadOfLayingOutAgain()
	{
		WheelGameList("800_50_22_2_10_5_0.1_5_35_35_30_30_165", "50&4&-1");
		Play("Wheel", "wait 0.5", "click Play", "wait 0.3", "click Shoot", "wait 0.5", "click Play", "wait 0.5");
		// The two targets stay, the stuck ball is cleared and all ten balls wait again.
		Assert.Equal(2, Balls("TargetRing", "Target(Clone)"));
		Assert.Equal(0, Balls("TargetRing"));
		Assert.Equal(10, Balls("WheelGame"));
	}

	[Fact]
	public void PlayingAgainWithFewerStepsStartsAtTheFirstStep()
	{
		// The counter that picks the list entry is static, so it is reset here to make this test
		// read the first entry, then the second.
		typeof(WheelGame).GetField("attackCount", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0);
		WheelGameList("800_50_22_2_10_5_0.1_5_35_35_30_30_165", "50&1&-1_60&1&-1_70&1&-1", "90&5&-1");
		Play("Wheel", "wait 0.5", "click Play", "wait 2.5");
		// Steps last one second each (the middle number), so after 2.5 seconds the third step, 70,
		// applies.
		Assert.Equal(70f, WheelGame.WheelMinPower);
		Play(null, "click Play", "wait 0.5");
		// The second entry has a single step, so it starts there at 90 rather than carrying over
		// the step index from the first play.
		Assert.Equal(90f, WheelGame.WheelMinPower);
	}

	[Fact]
	public void WithoutTheServerTheGameButtonStaysHidden()
	{
		server.Stop();
		Play("Wheel", "wait 0.5");
		// With no server, the game list is never received and the Play button never appears.
		Assert.Null(GameObject.Find("Play"));
	}
}

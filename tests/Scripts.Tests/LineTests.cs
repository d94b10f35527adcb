/*
 * Tests the LINE invite button in the Line scene. The constructor sets a Japanese LANG because the
 * button only appears for Japanese, as the last test shows by switching back to English.
 */
using System;
using UnityEngine;
using Xunit;

// LINE invite
public class LineTests : Game
{
	public LineTests()
	{
		Environment.SetEnvironmentVariable("LANG", "ja_JP.UTF-8");
	}

	[Fact]
	public void TheFirstThreeSendsGiveALifeAndTheFourthNone()
	{
		var output = Play("Line", "wait 0.1");
		for (int i = 0; i < 4; i++) {
			// Each round sends one report, four in all, but only the first three add a life, so
			// chancePoint stops at 3.
			output += Play(null, "click LineButton", "pause", "resume", "wait 0.2");
		}
		Assert.Contains("OpenURL: line://msg/text/Hamster%20Life", output);
		Assert.Equal(4, server.Received("line/sendMessage").Count);
		Assert.Equal(3, Save.chancePoint);
	}

	[Fact]
	public void WithoutLineTheErrorWindowOpens()
	{
		// Cleared again by the Game constructor; here it marks LINE as missing.
		Environment.SetEnvironmentVariable("LINE_INSTALLED", "0");
		var output = Play("Line", "wait 0.1", "click LineButton", "pause", "resume", "wait 0.2");
		Assert.Equal("インストールしてないよ！", Text("ErrorWindow Label"));
		Assert.DoesNotContain("OpenURL", output);
		Assert.Empty(server.Received("line/sendMessage"));
	}

	[Fact]
	public void NotJapaneseHidesTheButton()
	{
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		Play("Line", "wait 0.1");
		Assert.Null(GameObject.Find("LineButton"));
	}
}

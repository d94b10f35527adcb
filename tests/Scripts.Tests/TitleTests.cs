/*
 * Tests startup in the Title scene: registration, then login on later sessions, the invite share
 * and the title interstitial ad. NewSession uses reflection to set CommonService's static init
 * flag before a Title scene loads.
 */
using Cross.WebService;
using Xunit;

// registration, invite share, title ad
public class TitleTests : Game
{
	[Fact]
	public void FirstStartRegistersAndTheNextLogsIn()
	{
		NewSession();
		Play("Title", "wait 1");
		Assert.True(CommonService.Registered);
		Assert.Single(server.Received("user/register"));
		Assert.False(string.IsNullOrEmpty(Save.resisteredId));
		NewSession();
		Play("Title", "wait 1");
		Assert.Single(server.Received("user/register"));
		Assert.Single(server.Received("user/login"));
		// Each of the two sessions sends one daily-history report.
		Assert.Equal(2, server.Received("insertUserDailyHistory").Count);
	}

	[Fact]
	public void FailedRegistrationLeavesUnregistered()
	{
		// With no server, registration fails. StartServer then opens a new free port and points
		// GAME_SERVER at it, so the next session can register.
		server.Stop();
		NewSession();
		Play("Title", "wait 1");
		Assert.False(CommonService.Registered);
		StartServer();
		NewSession();
		Play("Title", "wait 1");
		Assert.True(CommonService.Registered);
	}

	[Fact]
	public void InviteSharesTheSerialCodeAndLogsIt()
	{
		NewSession(false);
		SavedData("{\"resisteredId\":\"AB12CD34\"}");
		var output = Play("Title", "click Invite", "wait 0.5");
		Assert.Contains("Cute Hamster's Life!\n\nLet's play together!\n\nSerial code : AB12CD34\n\nAndroid\nhttp://invite.example/s/share\n\n#hamsterlife_game", output);
		// Action category 200 marks the invite share.
		Assert.Equal("200", server.Received("insertUserAction")[0]["action_category"]);
	}

	[Fact]
	public void InviteWithoutRegisteredIdDoesNothing()
	{
		NewSession(false);
		var output = Play("Title", "click Invite", "wait 0.5");
		Assert.DoesNotContain("Share:", output);
		Assert.Empty(server.Received("insertUserAction"));
	}

	[Fact]
	public void TitleAdPlaysOnceWhenEnoughStagesHaveStars()
	{
		NewSession(false);
		SavedData("{\"stageStars\":[3,3,3]}");
		Assert.DoesNotContain("Interstitial", Play("Title", "wait 0.5"));
		SavedData("{\"stageStars\":[3,3,3,1]}");
		// Four stages with stars start the ad once; three are not enough.
		Assert.Equal(1, Count(Play("Title", "wait 0.5"), "Interstitial ad plays"));
	}
}

using System.Reflection;
using Cross.WebService;
using Xunit;

// J10 registration, J6 invite share, J9 title ad, J8 fade and load
public class TitleTests : Game
{
	static void NewSession()
	{
		typeof(CommonService).GetField("init", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
	}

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
		Assert.Equal(2, server.Received("insertUserDailyHistory").Count);
	}

	[Fact]
	public void FailedRegistrationLeavesUnregistered()
	{
		server.Stop();
		NewSession();
		Play("Title", "wait 1");
		Assert.False(CommonService.Registered);
		StartServer();
		NewSession();
		Play("Title", "wait 1");
		Assert.True(CommonService.Registered);
	}
}

/*
 * Tests the Shop purchase dialog by clicking an item, then Yes or No, and checking the coins,
 * diamonds and items in the save data. When the player is short of coins or diamonds, Yes moves on
 * to a top-up offer.
 */
using Xunit;

// purchase dialog
public class ShopTests : Game
{
	[Fact]
	public void BuyingWithCoinsChargesAndGrantsTheItem()
	{
		SavedData("{\"coinNum\":500}");
		var output = Play("Shop", "wait 0.1", "click HammerItem", "wait 0.1", "click Yes", "wait 0.1");
		// The hammer costs 300: 500 - 300 = 200.
		Assert.Equal(200, Save.coinNum);
		Assert.Equal(1, Save.hammerPoint);
		Assert.Contains("Sound: BuyItem", output);
		Assert.False(Find<MessageWindow>("BuyWindow").openFlag);
	}

	[Fact]
	public void TooFewCoinsOpensTheCoinTopUp()
	{
		SavedData("{\"coinNum\":100,\"diamondPoint\":50}");
		Play("Shop", "wait 0.1", "click HammerItem", "wait 0.1", "click Yes", "wait 0.1");
		Assert.Equal(100, Save.coinNum);
		Assert.Equal(0, Save.hammerPoint);
		Assert.Equal("Coin x1000", Text("Text"));
		Play(null, "click Yes", "wait 0.1");
		// The top-up trades 10 diamonds for 1000 coins: 100 + 1000 = 1100 and 50 - 10 = 40. The
		// hammer itself is still not bought.
		Assert.Equal(1100, Save.coinNum);
		Assert.Equal(40, Save.diamondPoint);
	}

	[Fact]
	public void TooFewDiamondsGoesToThePlusButtonAndTheStoreAnswersUnpaid()
	{
		SavedData("{\"diamondPoint\":2}");
		Play("Shop", "wait 0.1", "click LifeItem", "wait 0.1", "click Yes", "wait 0.1");
		Assert.Equal("Cheese x10", Text("Text"));
		var output = Play(null, "click Yes", "wait 0.1");
		Assert.Contains("Store: purchase not paid", output);
		Assert.Equal(2, Save.diamondPoint);
		Assert.Equal(0, Save.chancePoint);
	}

	[Fact]
	public void NoClosesWithoutCharge()
	{
		SavedData("{\"coinNum\":500}");
		Play("Shop", "wait 0.1", "click HammerItem", "wait 0.1", "click No", "wait 0.1");
		Assert.Equal(500, Save.coinNum);
		Assert.False(Find<MessageWindow>("BuyWindow").openFlag);
	}
}

using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// gacha roulette
public class GachaTests : Game
{
	/// <summary>
	/// Rows with piece_id 0 carry the price in weight, so gacca 1 costs 100 and gacca 2 costs 10.
	/// The first test's x100 label and its 1000 to 900 charge show this.
	/// </summary>
	const string Prices = "{\"gacca_id\":1,\"piece_id\":0,\"weight\":100,\"e_cat\":1},{\"gacca_id\":2,\"piece_id\":0,\"weight\":10,\"e_cat\":1},";

	void GaccaList(string prizes)
	{
		File.WriteAllText(Path.Combine(data, "gacca_list.json"), "{\"gacca_list\":[" + Prices + prizes + "]}");
	}

	[Fact]
	public void ADrawGrantsThePrizeWhenTheAnimationEndsAndReportsIt()
	{
		// Gacca 1 has one prize only, so the draw is fixed: 150 of category 1, which the coin
		// checks below show to be coins.
		GaccaList("{\"id\":1,\"gacca_id\":1,\"piece_id\":1,\"piece_weight\":-1,\"weight\":1,\"e_cat\":1,\"e_id\":-1,\"e_vol\":150}");
		SavedData("{\"coinNum\":1000}");
		Play("Gacha", "wait 0.5");
		Assert.Equal("x100", Text("Price"));
		Play(null, "click Roulette", "wait 0.1", "click CollectionYes", "wait 1");
		// The price is taken at once, 1000 - 100 = 900, while the 150 prize lands only after the
		// animation: 900 + 150 = 1050.
		Assert.Equal(900, Save.coinNum);
		Assert.Equal("x150", Text("GachaItemNum"));
		Play(null, "wait 1.5");
		Assert.Equal(1050, Save.coinNum);
		var report = server.Received("insertUserItems");
		Assert.Single(report);
		Assert.Equal("1", report[0]["item_category"]);
	}

	[Fact]
	public void ADressUpPrizeShowsOnTheHamsterAndSkipGrantsIt()
	{
		GaccaList("{\"id\":1,\"gacca_id\":2,\"piece_id\":1,\"piece_weight\":-1,\"weight\":1,\"e_cat\":75,\"e_id\":1,\"e_vol\":5}");
		SavedData("{\"coinNum\":1000}");
		Play("Gacha", "wait 0.5", "click Roulette", "wait 0.1", "click DressYes", "wait 1.2");
		Assert.Equal("dress_clothes_5", Find<UISprite>("DressClothes").spriteName);
		// Only the clothes part is shown for a clothes prize; no head part is created.
		Assert.Null(GameObject.Find("DressHead"));
		Play(null, "click Skip", "wait 0.1");
		Assert.Equal(1, SaveData.instance.GetDress(DressUp.Type.clothes, 5));
		Assert.Null(GameObject.Find("GachaAnimation"));
	}

	[Fact]
	public void AnEmptyServerListKeepsTheDefaultPriceAndTheRouletteOpens()
	{
		GachaTest.roulette_list = new List<GachaTest.RouletteList> {
			new GachaTest.RouletteList { gacca_id = 1, piece_id = 0, weight = 300, e_cat = 1 },
		};
		// The empty reply must leave the list set above in place, so the roulette still reaches
		// its confirm window.
		File.WriteAllText(Path.Combine(data, "gacca_list.json"), "{\"gacca_list\":[]}");
		Play("Gacha", "wait 0.5", "click Roulette", "wait 0.1");
		Assert.NotNull(GameObject.Find("CollectionYes"));
	}

	[Fact]
	public void OwnedCollectionItemsAndKeptHamstersAreLeftOutOfTheDraw()
	{
		server.Stop();
		// Collection slot 1 is owned and item 2 of category_type 1 is already kept.
		SavedData("{\"collectionNumList\":[1,0,0],\"userCatList\":[{\"category_type\":1,\"item_id\":2}]}");
		Play("Gacha", "wait 0.1");
		GachaTest.roulette_list = new List<GachaTest.RouletteList> {
			new GachaTest.RouletteList { id = 1, gacca_id = 1, piece_id = 1, weight = 1, e_cat = 73, e_id = 1 },
			new GachaTest.RouletteList { id = 2, gacca_id = 1, piece_id = 2, weight = 1, e_cat = 73, e_id = 2 },
			new GachaTest.RouletteList { id = 3, gacca_id = 1, piece_id = 3, weight = 1, e_cat = 41, e_id = 2 },
			new GachaTest.RouletteList { id = 4, gacca_id = 1, piece_id = 4, weight = 1, e_cat = 41, e_id = 3 },
		};
		var gacha = Find<GachaTest>("Gacha");
		gacha.CreateTarget(1);
		// Id 1 is left out as collection 1 is owned, and id 3 as the kept item 2 matches its e_id,
		// so only ids 2 and 4 can be drawn.
		Assert.Equal(new[] { 2, 4 }, gacha.categoryList.ConvertAll(c => c.id).ToArray());
	}
}

/*
 * Tests BuyDiamondWindow.GetItem grants, scene fading and EnumLabel lookups. The constructor loads
 * Cage first so save data is in place. Grant tests then reload Cage to show that what was granted
 * was kept.
 */
using System;
using Cross;
using UnityEngine;
using Xunit;

// item grants, scene fade and load, enum labels
public class SaveDataTests : Game
{
	public SaveDataTests()
	{
		Play("Cage");
	}

	[Fact]
	public void ACounterGrantIsAddedAndStillThereAfterARestart()
	{
		// GetItem returns the new count, here 0 + 2.
		Assert.Equal(2, BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.Hammer, 0, 2));
		Play("Cage");
		Assert.Equal(2, Save.hammerPoint);
	}

	[Fact]
	public void StageUnlockRaisesStarsWithoutLoweringAny()
	{
		Save.stageStars.Add(3);
		var output = Play(null, "wait 0.6");
		BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.StageUnlock, 2, 3);
		// The existing 3 is kept rather than lowered, the two new stages get 2 stars each, and the
		// level moves to 4.
		Assert.Equal(new[] { 3, 2, 2 }, Save.stageStars.ToArray());
		Assert.Equal(4, Save.level);
		output += Play(null, "wait 1");
		// Although frames run through the whole fade, the level load is asked for only once.
		Assert.Equal(1, Count(output, "LoadLevel Cage"));
	}

	[Fact]
	public void FurnitureCatCollectionAndDressGiftsAreKept()
	{
		BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.Wheel, 3, 1, 0, false);
		BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.Cat, 2, 1, 0, false);
		BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.Collection, 5, 1);
		// Granted twice, yet collection slot 5 (index 4) ends at 1.
		BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.Collection, 5, 1);
		Assert.Equal(1, BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.DressUpGacha, 1, 5));
		Play("Cage");
		Assert.Contains(Save.userCatList, gift => gift.category_type == (int)ORMAccess.CategoryType.Wheel && gift.item_id == 3);
		Assert.Equal(2, Assert.Single(SaveData.instance.tbl_user_catList).item_id);
		Assert.Equal(1, SaveData.instance.collectionNumList[4]);
		Assert.Equal(1, SaveData.instance.GetDress(DressUp.Type.clothes, 5));
	}

	[Fact]
	public void StageFreeTopsUpLivesAndSetsTheTimer()
	{
		Save.chancePoint = 2;
		BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.StageFree, 0, 1800);
		// Lives are topped up from 2 to 5, and the 1800 goes straight into stageFreeTimer.
		Assert.Equal(5, Save.chancePoint);
		Assert.Equal(1800f, Save.stageFreeTimer);
	}

	[Fact]
	public void ALoadFadesOutLoadsTheLevelOnceAndFadesIn()
	{
		var output = Play("Gacha", "wait 0.6", "click Cage", "wait 0.4");
		// After 0.4 seconds the fade-out is still running, so the old level is still loaded.
		Assert.Equal("Gacha", Application.loadedLevelName);
		output += Play(null, "wait 1");
		Assert.Equal("Cage", Application.loadedLevelName);
		Assert.Equal(1, Count(output, "LoadLevel Cage"));
		Assert.Contains("FadeIn Cage", output);
	}

	enum Labelled
	{
		[EnumLabel("ラベル")]
		WithLabel,
		WithoutLabel,
	}

	[Fact]
	public void ToLabelGivesTheLabelOrThrows()
	{
		Assert.Equal("ラベル", Labelled.WithLabel.ToLabel());
		// A member without EnumLabel throws ArgumentException instead of giving a fallback.
		Assert.Throws<ArgumentException>(() => Labelled.WithoutLabel.ToLabel());
	}
}

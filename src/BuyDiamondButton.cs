/*
 * Shop button. On click, OpenBuyWindow reads itemList at the button's ButtonType index and copies
 * price, currency, names and this button's success callbacks into its BuyDiamondWindow, then opens
 * it. Several buttons can share one window, and each open overwrites the values the previous
 * button left. GetItem grants the item's category and amount through BuyDiamondWindow.GetItem.
 * Scenes' shop buttons name GetItem in their success list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ショップのボタン。itemList の品を購入ウィンドウに出す
/// </summary>
public class BuyDiamondButton : MonoBehaviour
{
	/// <summary>
	/// OpenBuyWindow sets directFlag only for Cash items.
	/// </summary>
	public enum CurrencyType
	{
		Diamond,
		Coin,
		Cash,	//課金（ストア）
	}

	/// <summary>
	/// Max equals the number of kinds before it, which is 14.
	/// </summary>
	public enum ItemType
	{
		Cat1, Bed1, Bowl1, Pool1, Ground1, Food1, BackGround1, Fence1, Hurdle1, Toy1, Decoration1, Wheel1, Slide1, Swing1,
		Max,
	}

	/// <summary>
	/// Each value is an index into itemList. Its 23 values match the list's 23 entries, so new
	/// values and new entries have to be added together and in the same order.
	/// </summary>
	public enum ButtonType
	{
		Button0, Button1, Button2, Button3, Button4, Button5, Button6, Button7, Button8, Button9, Button10, Button11,
		Button12, Button13, Button14, Button15, Button16, Button17, Button18, Button19, Button20, Button21, Button22,
	}

	[System.Serializable]
	public class Item
	{
		public int itemPrice;
		public CurrencyType currency;
		public BuyDiamondWindow.Category category;	//もらえるもの
		public int addNum;
		public string nameJp;
		public string nameEn;

		/// <summary>
		/// The parameter order, with currency first, differs from the field order.
		/// </summary>
		public Item(CurrencyType currency, int itemPrice, BuyDiamondWindow.Category category, int addNum, string nameJp, string nameEn)
		{
			this.currency = currency;
			this.itemPrice = itemPrice;
			this.category = category;
			this.addNum = addNum;
			this.nameJp = nameJp;
			this.nameEn = nameEn;
		}
	}

	/// <summary>
	/// ButtonType の順。19と20はルーレット、21と22は無料プレイ（値は BuyDiamondWindow が入れる）
	/// </summary>
	public static List<Item> itemList = new List<Item> {
		new Item(CurrencyType.Cash, 120, BuyDiamondWindow.Category.Diamond, 10, BuyDiamondWindow.cashNameJp, BuyDiamondWindow.cashNameEn),
		new Item(CurrencyType.Cash, 480, BuyDiamondWindow.Category.Diamond, 50, BuyDiamondWindow.cashNameJp, BuyDiamondWindow.cashNameEn),
		new Item(CurrencyType.Cash, 960, BuyDiamondWindow.Category.Diamond, 110, BuyDiamondWindow.cashNameJp, BuyDiamondWindow.cashNameEn),
		new Item(CurrencyType.Diamond, 10, BuyDiamondWindow.Category.Coin, 1000, BuyDiamondWindow.CoinNameJp, BuyDiamondWindow.CoinNameEn),
		new Item(CurrencyType.Diamond, 45, BuyDiamondWindow.Category.Coin, 5000, BuyDiamondWindow.CoinNameJp, BuyDiamondWindow.CoinNameEn),
		new Item(CurrencyType.Diamond, 5, BuyDiamondWindow.Category.LifeUp, 5, "ライフ", "Life"),
		new Item(CurrencyType.Diamond, 10, BuyDiamondWindow.Category.LifeLimitPlus, 1, "ライフ上限", "Max life"),
		new Item(CurrencyType.Coin, 300, BuyDiamondWindow.Category.Hammer, 1, BuyDiamondWindow.hammmerNameJp, BuyDiamondWindow.hammmerNameEn),
		new Item(CurrencyType.Coin, 300, BuyDiamondWindow.Category.Rainbow, 1, "レインボー", "Rainbow"),
		new Item(CurrencyType.Coin, 300, BuyDiamondWindow.Category.Bomb, 1, "ボム", "Bomb"),
		new Item(CurrencyType.Coin, 300, BuyDiamondWindow.Category.Cross, 1, "クロス", "Cross"),
		new Item(CurrencyType.Coin, 200, BuyDiamondWindow.Category.MovePlus, 1, "手数プラス", "Move plus"),
		new Item(CurrencyType.Coin, 200, BuyDiamondWindow.Category.Shuffle, 1, "シャッフル", "Shuffle"),
		new Item(CurrencyType.Diamond, 3, BuyDiamondWindow.Category.ContinueTicket, 1, "コンティニュー", "Continue"),
		new Item(CurrencyType.Diamond, 3, BuyDiamondWindow.Category.EventContinueTicket, 1, "イベントコンティニュー", "Event continue"),
		new Item(CurrencyType.Diamond, 90, BuyDiamondWindow.Category.Coin, 12000, BuyDiamondWindow.CoinNameJp, BuyDiamondWindow.CoinNameEn),
		new Item(CurrencyType.Coin, 300, BuyDiamondWindow.Category.LifeUp, 3, "ライフ", "Life"),
		new Item(CurrencyType.Cash, 2400, BuyDiamondWindow.Category.Diamond, 300, BuyDiamondWindow.cashNameJp, BuyDiamondWindow.cashNameEn),
		new Item(CurrencyType.Coin, 100, BuyDiamondWindow.Category.LifeUp, 1, "ライフ", "Life"),
		new Item(CurrencyType.Coin, 300, BuyDiamondWindow.Category.CollectionGacha, 1, "コレクションルーレット", "Collection roulette"),
		new Item(CurrencyType.Coin, 15, BuyDiamondWindow.Category.CollectionGacha, 1, "ドレスアップルーレット", "Dress-up roulette"),
		new Item(CurrencyType.Diamond, 10, BuyDiamondWindow.Category.StageFree, 1800, "無料プレイ", "Free play"),
		new Item(CurrencyType.Diamond, 10, BuyDiamondWindow.Category.StrokeFree, 1800, "無料プレイ", "Free play"),
	};

	/// <summary>
	/// Selects the item. For example, Button3 reads itemList[3], which costs 10 diamonds and gives
	/// 1000 coins.
	/// </summary>
	public ButtonType buttonType;
	public BuyDiamondWindow window;
	/// <summary>
	/// The window is given this same list object, not a copy.
	/// </summary>
	public List<CallMethod> buySccessMethodList = new List<CallMethod>();	//購入できた時に呼ぶ

	/// <summary>
	/// Program's click command reaches this through SendMessage("OnClick").
	/// </summary>
	void OnClick()
	{
		OpenBuyWindow();
	}

	public void OpenBuyWindow()
	{
		var item = itemList[(int)buttonType];
		window.itemNo = (int)buttonType;
		window.itemPrise = item.itemPrice;
		window.currency = item.currency;
		// Only store purchases with real money are direct.
		window.directFlag = item.currency == CurrencyType.Cash;
		window.titleJp = item.nameJp;
		window.titleEn = item.nameEn;
		// For example, Button5 gives "ライフ x5" and "Life x5".
		window.textJp = item.nameJp + " x" + item.addNum;
		window.textEn = item.nameEn + " x" + item.addNum;
		window.buySccessMethodList = buySccessMethodList;
		// The window's item sprite is chosen from the category the item grants.
		BuyDiamondWindow.SetSpriteName(window.itemSprite, item.category);
		window.Open();
	}

	/// <summary>
	/// 購入できたら buySccessMethodList から呼ばれ、品をもらう
	/// </summary>
	void GetItem()
	{
		var item = itemList[(int)buttonType];
		// Passes 0 as the second argument and addNum as the amount, so Button7 gives one hammer.
		BuyDiamondWindow.GetItem(item.category, 0, item.addNum);
	}
}

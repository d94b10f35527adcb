/*
 * Runs a purchase confirmation dialog and holds the static lookup tables and grant logic that the
 * shop uses for each item category. A caller fills in the price, currency and localized texts and
 * then calls Open. Open decides whether the normal confirm button or a free-play offer button is
 * shown. On confirm, BuyStart or BuyStartDirectDiamond checks the balance in SaveData and deducts
 * it, then fires the success and close callbacks. When the balance is too low, it forwards the
 * player to the top-up buttons or to billing instead. The static helpers map a Category to
 * sprites, labels, counts and PlayerPrefs keys, and GetItem adds a granted item to SaveData and
 * saves.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuyDiamondWindow : MonoBehaviour
{
		public const string cashNameJp = "チーズ";
		public const string cashNameEn = "Cheese";
		public const string CoinNameJp = "コイン";
		public const string CoinNameEn = "Coin";
		public const string hammmerNameJp = "ハンマー";
		public const string hammmerNameEn = "Hammer";


		[HideInInspector]
		private const string text2Jp = "チーズと交換しますか？";
		[HideInInspector]
		private const string text2En = "Do you want to use this?";

		public const int BuyCatMax	  = 8;		//猫種類数

		public const int BedMax       = 22;		//ベッドの種類の数。0はデフォルトで使う
		public const int BowlMax      = 4;	//ボールの種類の数。0はデフォルトで使う
		public const int PoolMax      = 5;		//プールの種類の数。0はデフォルトで使う
		public const int GroundMax    = 12;	//グランドの種類の数。0はデフォルトで使う
		public const int FoodMax      = 4;		//フード//トイレの種類数。０はデフォルトで使う
		public const int BackGroundMax = 8;
		public const int FenceMax      = 8;
		public const int HurdleMax     = 5;
		public const int ToyMax        = 5;
		public const int DecorationMax = 32;
		public const int WheelMax      = 21;
		public const int SlideMax      = 5;
		public const int SwingMax      = 5;

		/// <summary>
		/// Data counts are capacities, each at least as large as the matching shown count above;
		/// GetItemDataNum returns these, while GetItemNum returns the shown counts.
		/// </summary>
		public const int BuyCatDataMax = 8;	//猫の種類数
		public const int BedDataMax       = 30;
		public const int BowlDataMax      = 20;	//ボールの種類の数。0はデフォルトで使う
		public const int PoolDataMax      = 20;		//プールの種類の数。0はデフォルトで使う
		public const int GroundDataMax    = 20;	//グランドの種類の数。0はデフォルトで使う
		public const int FoodDataMax      = 10;		//フード//トイレの種類数。０はデフォルトで使う
		public const int BackGroundDataMax = 20;
		public const int FenceDataMax      = 20;
		public const int HurdleDataMax     = 20;
		public const int ToyDataMax        = 20;
		public const int DecorationDataMax = 32;
		public const int WheelDataMax      = 30;
		public const int SlideDataMax      = 20;
		public const int SwingDataMax      = 30;

		/// <summary>
		/// Prefix of the PlayerPrefs key for a tab's "new" marker; the category's integer value is
		/// appended, so Bed (42) uses "FurnitureShopTabKey42".
		/// </summary>
		private const  string FurnitureShopTabKey = "FurnitureShopTabKey";

		/// <summary>
		/// Compared by GetTabIsNew against the value stored in PlayerPrefs; with these all at 0 and
		/// the stored default also 0, no tab reports new until one of them is raised.
		/// </summary>
		public const int NewBed = 0;
		public const int NewBowl = 0;
		public const int NewPool = 0;
		public const int NewGround = 0;
		public const int NewFood = 0;
		public const int NewBackGround = 0;
		public const int NewFence = 0;
		public const int NewHurdle = 0;
		public const int NewToy = 0;
		public const int NewDecoration = 0;
		public const int NewWheel = 0;
		public const int NewSlide = 0;
		public const int NewSwing = 0;

		/// <summary>
		/// The furniture values Cat (41) through Swing (54) are contiguous, and GetItem subtracts
		/// Cat from them to build an ORMAccess.CategoryType, so inserting values inside that range
		/// changes the mapping.
		/// </summary>
		public enum Category
		{
			None = -1,
			AdFree = 0,
			Coin = 1,
			Cash = 2,
			ContinueTicket = 3,
			GachaTicket = 4,
			LifeUp = 5,
			Hammer = 11,
			Rainbow = 12,
			LifeLimitPlus = 13,
			Slow = 14,
			Bomb = 15,
			Cross = 16,
			StagePlayUnlock = 17,
			CatCapacity = 18,
			BabyCatCapacity = 19,
			ItemPack = 20,
			Diamond = 21,
			Diamond_2 = 22,
			Diamond_3 = 23,
			Diamond_4 = 24,
			Diamond_5 = 25,
			Diamond_6 = 26,
			StageUnlock = 31,
			DifficultStageUnlock = 32,
			EventContinueTicket = 33,
			Badge = 34,
			MovePlus = 35,
			Shuffle = 36,
			Skill = 37,
			SkillUnlock = 38,
			Cat = 41,
			Bed = 42,
			Bowl = 43,
			Pool = 44,
			Ground = 45,
			Toy = 46,
			Food = 47,
			BackGround = 48,
			Fence = 49,
			Hurdle = 50,
			Decoration = 51,
			Wheel = 52,
			Slide = 53,
			Swing = 54,
			FurnitureMax = 69,
			CouplingShortening = 71,
			TrainingStamina = 72,
			Collection = 73,
			CollectionGacha = 74,
			DressUpGacha = 75,
			StageFree = 76,
			StrokeFree = 77,
			NormalItem8 = 78,
			SpecialItem3 = 79,
		}

		public enum ItemId
		{
			Buy = 0,
			Use = 1,
			Get = 2,
			Roulette = 3,
			BuyCoin = 4,
			CollectionRoulette = 5,
		}

		public UILabel title;
		[HideInInspector]
		public string titleJp;
		[HideInInspector]
		public string titleEn;

		public UISprite itemSprite;	//アイテムの画像
		public UILabel text;
		[HideInInspector]
		public string textJp;
		[HideInInspector]
		public string textEn;
		public UILabel text2;

		public UILabel diamondText;


		[HideInInspector]
		public int itemPrise = 0;
		[HideInInspector]
		public BuyDiamondButton.CurrencyType	currency;
		[HideInInspector]
		public int itemNo = -1;

		public GameObject plusButton;
		public GameObject coinButton;
		public List<CallMethod> buySccessMethodList;
		public List<CallMethod> buyCloseMethodList;
		public MessageWindow window;
		[HideInInspector]
		public bool directFlag = false;

		/// <summary>
		/// Allows the stage free-play offer in this window; Open shows its button only if
		/// DiamondShop also enables it and the saved timer has run out.
		/// </summary>
		[HideInInspector]
		public bool stageFreeFlag = false;
		[HideInInspector]
		public bool strokeFreeFlag = false;

		public GameObject yesButton;
		public GameObject stageFreeButton;
		public GameObject strokeFreeButton;
		public UILabel stageFreeLabel;
		public UILabel strokeFreeLabel;

		/// <summary>
		/// The yes button's layout position, captured once by SetyesButtonPosDefault so that Open
		/// can move the button to the centre and later restore it.
		/// </summary>
		Vector3 yesButtonPosDefault;
		Vector3 pos;

		// Use this for initialization
		void Start ()
		{
		 	InitBuy ();
		}

		/// <summary>
		/// Refreshes the free-play labels and itemList prices every frame, so changes in
		/// DiamondShop settings show while the window is open.
		/// </summary>
		void Update()
		{
			UpdateStageStrokeFree ();
		}

		/// <summary>
		/// NGUI sends OnClick to an object whose collider is tapped, so tapping this object itself
		/// starts the purchase.
		/// </summary>
		void OnClick()
		{
		 	if (directFlag) {
		 		BuyStartDirectDiamond ();
		 	} else {
		 		BuyStart ();
		 	}
		}

		/// <summary>
		/// Applies the localized texts and price once at start; unlike Open, it also strips line
		/// breaks from the main text.
		/// </summary>
		void InitBuy()
		{
		 	if (MainManager.instance.GetLanguageIsJapanese(false)) {
		 		title.text = titleJp;
		 		text.text = textJp;
		 		text2.text = text2Jp;
		 	} else {
		 		title.text = titleEn;
		 		text.text = textEn;
		 		text2.text = text2En;
		 	}
		 	diamondText.text = "x"+itemPrise.ToString ();
		 	// Runs after the language choice, so the line breaks are removed from whichever
		 	// localized text was picked.
		 	text.text = text.text.Replace("\n", string.Empty);
			SetyesButtonPosDefault ();
		}

		/// <summary>
		/// Vector3.zero serves as "not yet captured", so the position is read only on the first
		/// call where a yes button exists.
		/// </summary>
		void SetyesButtonPosDefault()
		{
			if (yesButton != null && yesButtonPosDefault == Vector3.zero) {
				yesButtonPosDefault = yesButton.transform.localPosition;
			}
		}

		/// <summary>
		/// Must be called after the caller sets itemPrise and the localized texts, because it
		/// copies them into the labels here.
		/// </summary>
		public void Open()
		{
			window.openFlag = true;
			
			if (MainManager.instance.GetLanguageIsJapanese(false)) {
				title.text = titleJp;
				text.text = textJp;
				text2.text = text2Jp;
			} else {
				title.text = titleEn;
				text.text = textEn;
				text2.text = text2En;
			}
			diamondText.text = "x"+itemPrise.ToString ();
			// These locals shadow the fields: the field says the offer is allowed, and the local
			// adds the DiamondShop switch, the button's existence and an expired saved timer.
			var stageFreeFlag = false;
			if (this.stageFreeFlag && stageFreeButton != null && DiamondShop.FreeStage && SaveData.instance.data.stageFreeTimer <= 0f) {
				stageFreeFlag = true;
			}
			var strokeFreeFlag = false;
			if (this.strokeFreeFlag && strokeFreeButton != null && DiamondShop.FreeStroke && SaveData.instance.data.strokeFreeTimer <= 0f) {
				strokeFreeFlag = true;
			}
			// Each free-play button shows when its own offer is available; with both, the stage
			// one shows.
			if (stageFreeButton != null) {
				stageFreeButton.SetActive (stageFreeFlag);
			}
			if (strokeFreeButton != null) {
				strokeFreeButton.SetActive (stageFreeFlag ? false : strokeFreeFlag);
			}
			// With no free-play offer, the yes button is centred horizontally (x = 0) and shown;
			// otherwise it goes back to its captured position and is hidden.
			if (!stageFreeFlag && !strokeFreeFlag) {
				if (yesButton != null) {
					SetyesButtonPosDefault ();
					pos = yesButtonPosDefault;
					pos.x = 0f;
					yesButton.transform.localPosition = pos;
					yesButton.SetActive (true);
				}
			} else {
				if (yesButton != null) {
					SetyesButtonPosDefault ();
					yesButton.transform.localPosition = yesButtonPosDefault;
					yesButton.SetActive (false);
				}
			}
		}
		/// <summary>
		/// FreeStageTime and FreeStrokeTime are divided by 60 for display in minutes, so 1800 shows
		/// as "Free play 30 minutes"; the integer division drops any remaining seconds.
		/// </summary>
		void UpdateStageStrokeFree()
		{
			if (stageFreeLabel != null) {
				stageFreeLabel.text = (MainManager.Japanese (false) ? "無料プレイ" : "Free play\n") +
                                      (DiamondShop.FreeStageTime / 60) + (MainManager.Japanese (false) ? "分" : " minutes");
			}
			if (strokeFreeLabel != null) {
				strokeFreeLabel.text = (MainManager.Japanese (false) ? "無料プレイ" : "Free play\n") +
					(DiamondShop.FreeStrokeTime / 60) + (MainManager.Japanese (false) ? "分" : " minutes");
			}

			if (stageFreeLabel != null && stageFreeLabel.gameObject.activeInHierarchy) {
				// The stage free-play price, currency and duration are written into the shared
				// BuyDiamondButton.itemList entry of Button21, and only while the stage label is
				// visible in the hierarchy.
				int index = (int)BuyDiamondButton.ButtonType.Button21;
				if (BuyDiamondButton.itemList [index] != null) {
					BuyDiamondButton.itemList [index].itemPrice = DiamondShop.FreeStagePrice;
					BuyDiamondButton.itemList [index].currency = DiamondShop.FreeStagePriceTypeDiamond ? BuyDiamondButton.CurrencyType.Diamond : BuyDiamondButton.CurrencyType.Coin;
					BuyDiamondButton.itemList [index].addNum = DiamondShop.FreeStageTime;
				}
			}

			if (strokeFreeLabel != null && strokeFreeLabel.gameObject.activeInHierarchy) {
				// The stroke free-play settings are written into the itemList entry of Button22 in
				// the same way.
				int index = (int)BuyDiamondButton.ButtonType.Button22;
				if (BuyDiamondButton.itemList [index] != null) {
					BuyDiamondButton.itemList [index].itemPrice = DiamondShop.FreeStrokePrice;
					BuyDiamondButton.itemList [index].currency = DiamondShop.FreeStrokePriceTypeDiamond ? BuyDiamondButton.CurrencyType.Diamond : BuyDiamondButton.CurrencyType.Coin;
					BuyDiamondButton.itemList [index].addNum = DiamondShop.FreeStrokeTime;
				}
			}
		}


		/// <summary>
		/// Only clears the open flag; no success or close callbacks run, so nothing is charged or
		/// granted.
		/// </summary>
		public void Close()
		{
			window.openFlag = false;
		}

		/// <summary>
		/// Entry point for the confirm action on the normal path; a directFlag window is handed
		/// over to BuyStartDirectDiamond.
		/// </summary>
		public void BuyStart()
		{
		 	if (directFlag) {
		 		BuyStartDirectDiamond ();
		 		return;
		 	}
		 	Debug.Log("OnClickBuy");
		 	// The balance must be at least the price, so a price of 0 always passes and a purchase
		 	// can bring the balance to exactly 0.
		 	if ((currency == BuyDiamondButton.CurrencyType.Diamond
					&& SaveData.instance.data.diamondPoint >= itemPrise) ||
					(currency == BuyDiamondButton.CurrencyType.Coin
					&& SaveData.instance.data.coinNum >= itemPrise)) {
		 		if (currency == BuyDiamondButton.CurrencyType.Diamond) {
				 	SaveData.instance.data.diamondPoint -= itemPrise;
				} else if (currency == BuyDiamondButton.CurrencyType.Coin) {
					SaveData.instance.data.coinNum -= itemPrise;
				}
		 		// Success callbacks run only after the deduction and before the close callbacks,
		 		// so granting code sees the reduced balance.
		 		for (int i = 0; i < buySccessMethodList.Count; i++) {
				 	buySccessMethodList[i].Send();
				}
		 		for (int i = 0; i < buyCloseMethodList.Count; i++) {
					buyCloseMethodList[i].Send();
				}
				window.openFlag = false;
				MainManager.instance.PlaySound(MainManager.SoundType.BuyItem);
		 	} else {
				// On a shortfall the dialog stays open and replays the messages that tapping the
				// diamond plus button or the coin button would send; any currency other than
				// Diamond uses coinButton.
				GameObject button = currency == BuyDiamondButton.CurrencyType.Diamond ? plusButton : coinButton;
				if (button != null) {
					TouchMessage touchMessage = button.GetComponent<TouchMessage>();
					for (int i = 0; i < touchMessage.sendObjects.Count; i++) {
						if (touchMessage.sendObjects[i].sendObject != null) {
							// DontRequireReceiver keeps a target that has no such method from
							// raising an error.
							touchMessage.sendObjects[i].sendObject.SendMessage (touchMessage.sendObjects[i].methodName, touchMessage.sendObjects[i].stringParam, UnityEngine.SendMessageOptions.DontRequireReceiver);
						}
					}
				}
		 	}
		}

		/// <summary>
		/// Same charge and callback order as BuyStart, but it plays no purchase sound and handles a
		/// shortfall differently.
		/// </summary>
		public void BuyStartDirectDiamond()
		{
			Debug.Log("OnClickBuy");
			if ((currency == BuyDiamondButton.CurrencyType.Diamond
				&& SaveData.instance.data.diamondPoint >= itemPrise) ||
				(currency == BuyDiamondButton.CurrencyType.Coin
				&& SaveData.instance.data.coinNum >= itemPrise)) {
				if (currency == BuyDiamondButton.CurrencyType.Diamond) {
					SaveData.instance.data.diamondPoint -= itemPrise;
				} else if (currency == BuyDiamondButton.CurrencyType.Coin) {
					SaveData.instance.data.coinNum -= itemPrise;
				}
				for (int i = 0; i < buySccessMethodList.Count; i++) {
					buySccessMethodList[i].Send();
				}
				for (int i = 0; i < buyCloseMethodList.Count; i++) {
					buyCloseMethodList[i].Send();
				}
				window.openFlag = false;
			} else {
				// With isIabSetup false, a Coin shortfall forwards to the coin button, and any
				// other currency starts the BillingControllerCustom on this GameObject if one is
				// attached.
				bool isIabSetup = false;
				if (currency == BuyDiamondButton.CurrencyType.Coin || isIabSetup) {
					GameObject button = currency == BuyDiamondButton.CurrencyType.Diamond ? plusButton : coinButton;
					if (button != null) {
						TouchMessage touchMessage = button.GetComponent<TouchMessage>();
						for (int i = 0; i < touchMessage.sendObjects.Count; i++) {
							if (touchMessage.sendObjects[i].sendObject != null) {
								touchMessage.sendObjects[i].sendObject.SendMessage (touchMessage.sendObjects[i].methodName, touchMessage.sendObjects[i].stringParam, UnityEngine.SendMessageOptions.DontRequireReceiver);
							}
						}
					}
				} else {
					// 課金ダイヤ購入
					var billingController = gameObject.GetComponent<Cross.Android.BillingControllerCustom>();
					if (billingController != null) {
						billingController.OnClickExecuteOnCode();
					}
				}
			}
		}

		/// <summary>
		/// Sends one purchase-history record to the web service as named JSON fields; stageNumber
		/// goes in "coin_type", the diamond values in the "coin_" fields, and the item count with
		/// its before and after values in "user_state01" to "user_state03".
		/// </summary>
		public static void SendUserItemsData(int itemCategory, int itemId, int stageNumber, int itemNum, int itemBefore, int itemAfter, int diamondValue, int diamondBefore, int diamondAfter)
		{
			ObveZa.MonoBehaviour.WWW.Json.JsonOperation operation = ObveZa.MonoBehaviour.WWW.Json.JsonManager.Create("http://api.example:8080/HamsterLife2Web/rest/history/insertUserItems",
				 "device_id", Global.deviceId,
				 "item_category", itemCategory.ToString (),
				 "item_id", itemId.ToString (),
				 "coin_type", stageNumber.ToString (),
				 "coin_usage", diamondValue.ToString (),
				 "coin_before", diamondBefore.ToString (),
				 "coin_after", diamondAfter.ToString (),
				 "user_state01", itemNum.ToString (),
				 "user_state02", itemBefore.ToString (),
				 "user_state03", itemAfter.ToString (),
			 	"app_ver", "1");
			// The request starts here and this method does not wait for it or check its result.
			operation.Start ();
		}

		/// <summary>
		/// Picks the tab icon for a furniture category; any other category sets an empty sprite
		/// name.
		/// </summary>
		public static void SetTabSprite(UISprite sprite, Category category)
		{
			var spriteName = string.Empty;
			switch (category) {
			case Category.Cat:
				spriteName = "s_bt_dog";
				break;
			case Category.Bed:
				spriteName = "s_bt_bed";
				break;
			case Category.Bowl:
				spriteName = "s_bt_bowl";
				break;
			case Category.Pool:
				spriteName = "s_bt_pool";
				break;
			case Category.Ground:
				spriteName = "s_bt_flooring";
				break;
			case Category.Food:
				spriteName = "s_bt_food";
				break;
			case Category.BackGround:
				spriteName = "s_bt_garden";
				break;
			case Category.Fence:
				spriteName = "s_bt_fence";
				break;
			case Category.Hurdle:
				spriteName = "s_bt_hurdle";
				break;
			case Category.Toy:
				spriteName = "s_bt_toy";
				break;
			case Category.Decoration:
				spriteName = "s_bt_decoration";
				break;
			case Category.Wheel:
				spriteName = "s_bt_wheel";
				break;
			case Category.Slide:
				spriteName = "s_bt_attraction";
				break;
			case Category.Swing:
				spriteName = "s_bt_swing";
				break;
			}
			sprite.spriteName = spriteName;
		}
		/// <summary>
		/// Localized tab caption; some captions differ from GetItemName (Bed is "House" here, "Bed"
		/// there), and any other category gets an empty label.
		/// </summary>
		public static void SetTabLabel(UILabel label, Category category)
		{
			var text = string.Empty;
			switch (category) {
			case Category.Cat:
				text = MainManager.Japanese (true) ? "ハムスター" : "Hamster";
				break;
			case Category.Bed:
				text = MainManager.Japanese (true) ? "ハウス" : "House";
				break;
			case Category.Bowl:
				text = MainManager.Japanese (true) ? "ボウル" : "Bowl";
				break;
			case Category.Pool:
				text = MainManager.Japanese (true) ? "給水器" : "Water";
				break;
			case Category.Ground:
				text = MainManager.Japanese (true) ? "チップ" : "Flooring";
				break;
			case Category.Food:
				text = MainManager.Japanese (true) ? "ごはん" : "Food";
				break;
			case Category.BackGround:
				text = MainManager.Japanese (true) ? "壁紙" : "Wallpaper";
				break;
			case Category.Fence:
				text = MainManager.Japanese (true) ? "ケージ" : "Cage";
				break;
			case Category.Hurdle:
				text = MainManager.Japanese (true) ? "ハードル" : "Hurdle";
				break;
			case Category.Toy:
				text = MainManager.Japanese (true) ? "おもちゃ" : "Toy";
				break;
			case Category.Decoration:
				text = MainManager.Japanese (true) ? "装飾" : "Decoration";
				break;
			case Category.Wheel:
				text = MainManager.Japanese (true) ? "回し車" : "Wheel";
				break;
			case Category.Slide:
				text = MainManager.Japanese (true) ? "滑り台" : "Slider";
				break;
			case Category.Swing:
				text = MainManager.Japanese (true) ? "ブランコ" : "Swing";
				break;
			}
			label.text = text;
		}
		
		/// <summary>
		/// Gives the first ItemType of each furniture category.
		/// </summary>
		public static BuyDiamondButton.ItemType GetItemType(Category category)
		{
			switch (category) {
			case Category.Cat:
				return BuyDiamondButton.ItemType.Cat1;
			case Category.Bed:
				return BuyDiamondButton.ItemType.Bed1;
			case Category.Bowl:
				return BuyDiamondButton.ItemType.Bowl1;
			case Category.Pool:
				return BuyDiamondButton.ItemType.Pool1;
			case Category.Ground:
				return BuyDiamondButton.ItemType.Ground1;
			case Category.Food:
				return BuyDiamondButton.ItemType.Food1;
			case Category.BackGround:
				return BuyDiamondButton.ItemType.BackGround1;
			case Category.Fence:
				return BuyDiamondButton.ItemType.Fence1;
			case Category.Hurdle:
				return BuyDiamondButton.ItemType.Hurdle1;
			case Category.Toy:
				return BuyDiamondButton.ItemType.Toy1;
			case Category.Decoration:
				return BuyDiamondButton.ItemType.Decoration1;
			case Category.Wheel:
				return BuyDiamondButton.ItemType.Wheel1;
			case Category.Slide:
				return BuyDiamondButton.ItemType.Slide1;
			case Category.Swing:
				return BuyDiamondButton.ItemType.Swing1;
			}
			// ItemType.Max is returned for categories with no shop items, so callers can compare
			// against it.
			return BuyDiamondButton.ItemType.Max;
		}

		/// <summary>
		/// Shown item count per furniture category; 0 for other categories, which also makes the
		/// sprite lookup for them return an empty name.
		/// </summary>
		public static int GetItemNum(Category category)
		{
			switch (category) {
			case Category.Cat:
				return BuyCatMax;
			case Category.Bed:
				return BedMax;
			case Category.Bowl:
				return BowlMax;
			case Category.Pool:
				return PoolMax;
			case Category.Ground:
				return GroundMax;
			case Category.Food:
				return FoodMax;
			case Category.BackGround:
				return BackGroundMax;
			case Category.Fence:
				return FenceMax;
			case Category.Hurdle:
				return HurdleMax;
			case Category.Toy:
				return ToyMax;
			case Category.Decoration:
				return DecorationMax;
			case Category.Wheel:
				return WheelMax;
			case Category.Slide:
				return SlideMax;
			case Category.Swing:
				return SwingMax;
			}
			return 0;
		}
		/// <summary>
		/// Capacity per furniture category from the Data constants; 0 for other categories.
		/// </summary>
		public static int GetItemDataNum(Category category)
		{
			switch (category) {
			case Category.Cat:
				return BuyCatDataMax;
			case Category.Bed:
				return BedDataMax;
			case Category.Bowl:
				return BowlDataMax;
			case Category.Pool:
				return PoolDataMax;
			case Category.Ground:
				return GroundDataMax;
			case Category.Food:
				return FoodDataMax;
			case Category.BackGround:
				return BackGroundDataMax;
			case Category.Fence:
				return FenceDataMax;
			case Category.Hurdle:
				return HurdleDataMax;
			case Category.Toy:
				return ToyDataMax;
			case Category.Decoration:
				return DecorationDataMax;
			case Category.Wheel:
				return WheelDataMax;
			case Category.Slide:
				return SlideDataMax;
			case Category.Swing:
				return SwingDataMax;
			}
			return 0;
		}

		/// <summary>
		/// Marks a tab as seen by storing its current New value, after which GetTabIsNew returns
		/// false until that constant is raised above the stored number.
		/// </summary>
		public static void UpdateTabKeyValue(Category category)
		{
			var type = (int)category;
			PlayerPrefs.SetInt (FurnitureShopTabKey + type, GetTabNewValue(category));
		}
		public static int GetTabKeyValue(Category category)
		{
			var type = (int)category;
			return PlayerPrefs.GetInt (FurnitureShopTabKey + type, 0);
		}
		/// <summary>
		/// True only while the stored value is below the New value; for non-furniture categories
		/// the New value is -1, so with the default stored 0 they are never new.
		/// </summary>
		public static bool GetTabIsNew(Category category)
		{
			return GetTabKeyValue(category) < GetTabNewValue(category);
		}
		public static int GetTabNewValue(Category category)
		{
			switch (category) {
			case Category.Cat:
				return 0;
			case Category.Bed:
				return NewBed;
			case Category.Bowl:
				return NewBowl;
			case Category.Pool:
				return NewPool;
			case Category.Ground:
				return NewGround;
			case Category.Food:
				return NewFood;
			case Category.BackGround:
				return NewBackGround;
			case Category.Fence:
				return NewFence;
			case Category.Hurdle:
				return NewHurdle;
			case Category.Toy:
				return NewToy;
			case Category.Decoration:
				return NewDecoration;
			case Category.Wheel:
				return NewWheel;
			case Category.Slide:
				return NewSlide;
			case Category.Swing:
				return NewSwing;
			}
			return -1;
		}
		/// <summary>
		/// Short code string per furniture category, empty for the rest; the codes are used as they
		/// stand.
		/// </summary>
		public static string GetItemPost(Category category)
		{
			switch (category) {
			case Category.Cat:
				return "c";
			case Category.Bed:
				return "h";
			case Category.Bowl:
				return "b";
			case Category.Pool:
				return "t";
			case Category.Ground:
				return "f";
			case Category.Food:
				return "fd";
			case Category.BackGround:
				return "w";
			case Category.Fence:
				return "wd";
			case Category.Hurdle:
				return "m";
			case Category.Toy:
				return "d";
			case Category.Decoration:
				return "deco_state";
			case Category.Wheel:
				return "wh";
			case Category.Slide:
				return "s";
			case Category.Swing:
				return "sw";
			}
			return string.Empty;
		}
		/// <summary>
		/// Localized display name of a category, read through GetLanguageIsJapanese(true); other
		/// categories give an empty string.
		/// </summary>
		public static string GetItemName(Category category)
		{
			var jp = MainManager.instance.GetLanguageIsJapanese (true);
			switch (category) {
			case Category.Cat:
				return jp ? "ハムスター" : "Hamster";
			case Category.Bed:
				return jp ? "ベッド" : "Bed";
			case Category.Bowl:
				return jp ? "ボウル" : "Bowl";
			case Category.Pool:
				return jp ? "給水器" : "Pool";
			case Category.Ground:
				return jp ? "チップ" : "Garden";
			case Category.Food:
				return jp ? "ごはん" : "Hamster Food";
			case Category.BackGround:
				return jp ? "壁紙" : "Back Ground";
			case Category.Fence:
				return jp ? "ケージ" : "Cage";
			case Category.Hurdle:
				return jp ? "ハードル" : "Hurdle";
			case Category.Toy:
				return jp ? "オモチャ" : "Toy";
			case Category.Decoration:
				return jp ? "装飾" : "Decoration";
			case Category.Wheel:
				return jp ? "回し車" : "Wheel";
			case Category.Slide:
				return jp ? "滑り台" : "Slider";
			case Category.Swing:
				return jp ? "ブランコ" : "Swing";
			}
			return string.Empty;
		}
		/// <summary>
		/// Prefixes the shop atlas name, so Wheel with itemId 3 gives "shop_icon_wheel_3_1" and Cat
		/// gives just "shop_icon_".
		/// </summary>
		public static string GetShopItemSpriteName(Category category, int itemId)
		{
			string s = "shop_icon_";
			s += GetItemSpriteName (category, itemId);
			return s;
		}
		/// <summary>
		/// itemId is appended without a range check here; Wheel and Swing add a "_1" suffix, and
		/// Cat and unmatched categories give an empty string.
		/// </summary>
		public static string GetItemSpriteName(Category category, int itemId)
		{
			var ext = string.Empty;
			switch (category) {
			case Category.Cat:
				ext = string.Empty;
				break;
			case Category.Bed:
				ext = "bed_"+itemId;
				break;
			case Category.Bowl:
				ext = "bowl_"+itemId;
				break;
			case Category.Pool:
				ext = "pool_"+itemId;
				break;
			case Category.Ground:
				ext = "flooring_"+itemId;
				break;
			case Category.Food:
				ext = "food_"+itemId;
				break;
			case Category.BackGround:
				ext = "back_ground_"+itemId;
				break;
			case Category.Fence:
				ext = "fence_"+itemId;
				break;
			case Category.Hurdle:
				ext = "hurdle_"+itemId;
				break;
			case Category.Toy:
				ext = "toy_"+itemId;
				break;
			case Category.Decoration:
				ext = "decorate_"+itemId;
				break;
			case Category.Wheel:
				ext = "wheel_"+itemId+"_1";
				break;
			case Category.Slide:
				ext = "attraction_"+itemId;
				break;
			case Category.Swing:
				ext = "swing_"+itemId+"_1";
				break;
			}
			return ext;
		}
		/// <summary>
		/// Sets the icon for any category on the given NGUI sprite and returns the chosen name;
		/// categories not listed (for example Slow) end with an empty sprite name.
		/// </summary>
		public static string SetSpriteName(UISprite sprite, Category category, int itemId = 0, bool hide = false)
		{
			var spriteName = string.Empty;

			var normal = false;
			switch (category) {
			case Category.ContinueTicket:
				spriteName = "continue";
				break;
			case Category.LifeUp:
				spriteName = "life";
				break;
			case Category.Hammer:
				spriteName = "sword";
				break;
			case Category.Rainbow:
				spriteName = "block_19_1";
				break;
			case Category.LifeLimitPlus:
				spriteName = "add_life";
				break;
			case Category.Bomb:
				spriteName = "block_16_1";
				break;
			case Category.Cross:
				spriteName = "block_14_1";
				break;
			case Category.Diamond:
				spriteName = "diamond";
				break;
			case Category.Coin:
				spriteName = "coin";
				break;
			case Category.StageUnlock:
				spriteName = "frame_6_1";
				break;
			case Category.DifficultStageUnlock:
				spriteName = "frame_6_6";
				break;
			case Category.EventContinueTicket:
				spriteName = "continue_event";
				break;
			case Category.Badge:
				spriteName = "event_badge";
				break;
			case Category.MovePlus:
				spriteName = "move_plus";
				break;
			case Category.Shuffle:
				spriteName = "shuffle";
				break;
            case Category.Collection:
                if (hide)
                {
                    spriteName = "c_roulette_icon";
                }
                else
                {
                    // Collection items form rows of four: itemId 6 gives (5/4+1)=2 and (5%4+1)=2,
                    // so "c_2_2"; itemId 4 gives "c_1_4" and itemId 5 gives "c_2_1".
                    spriteName = "c_" + ((itemId - 1) / 4 + 1) + "_" + ((itemId - 1) % 4 + 1);
                }
                sprite.atlas = MainManager.instance.catAtlasList.itemAtlas;
                normal = true;
                break;
			case Category.Cat:
				// Only itemIds from 1 to the number of master cats are drawn; an out-of-range id
				// leaves the name empty but still keeps the current atlas.
				if(itemId <= SaveData.instance.mst_catList.Count && itemId > 0){
					sprite.atlas = MainManager.instance.catAtlasList.GetAtlas(itemId);
					// Moves the sprite 10 units along negative z relative to its current position,
					// each time this runs.
					sprite.transform.localPosition += Vector3.back * 10f;
					spriteName = CatManager.GetImageName(itemId, 1);
					if (hide) {
						sprite.color = Color.black;
					}
				}
				normal = true;
				break;
			case Category.Bed:
			case Category.Bowl:
			case Category.Pool:
			case Category.Ground:
			case Category.Toy:
			case Category.Food:
			case Category.BackGround:
			case Category.Fence:
			case Category.Hurdle:
			case Category.Decoration:
			case Category.Wheel:
			case Category.Slide:
			case Category.Swing:
				// Furniture goes through the private overload, which also swaps in the shop atlas
				// when the id is valid.
				spriteName = GetItemSpriteName (sprite, itemId, category);
				normal = true;
				break;
			}
			// Categories that did not choose their own atlas are switched to the atlas of
			// normalSprite, but only if it differs by name from the current one.
			if (!normal && MainManager.instance.catAtlasList != null && MainManager.instance.catAtlasList.normalSprite != null &&
				sprite.atlas.name != MainManager.instance.catAtlasList.normalSprite.atlas.name) {
				sprite.atlas = MainManager.instance.catAtlasList.normalSprite.atlas;
			}
			sprite.spriteName = spriteName;
			return spriteName;
		}

		/// <summary>
		/// Accepts itemIds from 1 to GetItemNum(category); outside that range it returns an empty
		/// name and leaves the sprite's atlas, position and scale untouched.
		/// </summary>
		static string GetItemSpriteName(UISprite sprite, int itemId, Category category)
		{
			var spriteName = string.Empty;
			if (itemId <= GetItemNum(category) && itemId > 0) {
				sprite.atlas = MainManager.instance.catAtlasList.shopAtlas;
				sprite.transform.localPosition += Vector3.back * 10f;
				spriteName = GetShopItemSpriteName (category, itemId);
				var scale = sprite.transform.localScale;
				// Sets the height to 0.761 times the width, so a scale of 100 on x gives 76.1 on
				// y, whatever y was before.
				scale.y = scale.x * 0.761f;
				sprite.transform.localScale = scale;
			}
			return spriteName;
		}

		/// <summary>
		/// Fallback display for an item this build cannot show: a localized notice and a fixed
		/// block icon.
		/// </summary>
		public static void NotSupport(UISprite iconSprite, UILabel itemNameLabel)
		{
			itemNameLabel.text = !MainManager.instance.GetLanguageIsJapanese(false) ? "Version not supported" : "バージョン未対応";
			iconSprite.spriteName = "block_24_1";
		}

		/// <summary>
		/// Adds itemNum of a category to the saved data and returns the new total for counter
		/// categories; unlocks, furniture, Collection, the free-play timers and CollectionGacha
		/// return 0.
		/// </summary>
		public static int GetItem(Category category, int itemId, int itemNum, int scale = 0, bool reloadScene = true)
		{
			var retNum = 0;
			switch (category) {
			case Category.ContinueTicket:
				SaveData.instance.data.continuePoint += itemNum;
				retNum = SaveData.instance.data.continuePoint;
				break;
			case Category.EventContinueTicket:
				SaveData.instance.data.eventContinueTicket += itemNum;
				retNum = SaveData.instance.data.eventContinueTicket;
				break;
			case Category.LifeUp:
				SaveData.instance.data.chancePoint += itemNum;
				retNum = SaveData.instance.data.chancePoint;
				break;
			case Category.Hammer:
				SaveData.instance.data.hammerPoint += itemNum;
				retNum = SaveData.instance.data.hammerPoint;
				break;
			case Category.Rainbow:
				SaveData.instance.data.rainbowPoint += itemNum;
				retNum = SaveData.instance.data.rainbowPoint;
				break;
			// Raises both the extra-life cap and the current lives by itemNum, and returns the
			// cap.
			case Category.LifeLimitPlus:
				SaveData.instance.data.addChance += itemNum;
				SaveData.instance.data.chancePoint += itemNum;
				retNum = SaveData.instance.data.addChance;
				break;
			case Category.Bomb:
				SaveData.instance.data.bombPoint += itemNum;
				retNum = SaveData.instance.data.bombPoint;
				break;
			case Category.Cross:
				SaveData.instance.data.crossPoint += itemNum;
				retNum = SaveData.instance.data.crossPoint;
				break;
			case Category.MovePlus:
				SaveData.instance.data.movePlus += itemNum;
				retNum = SaveData.instance.data.movePlus;
				break;
			case Category.Shuffle:
				SaveData.instance.data.shuffleNum += itemNum;
				retNum = SaveData.instance.data.shuffleNum;
				break;
			case Category.Diamond:
				SaveData.instance.data.diamondPoint += itemNum;
				retNum = SaveData.instance.data.diamondPoint;
				break;
			case Category.Coin:
				SaveData.instance.data.coinNum += itemNum;
				retNum = SaveData.instance.data.coinNum;
				break;
			// Ensures each of the first itemNum normal stages has at least itemId stars, and never
			// lowers a count: with stars [3], itemNum 3 and itemId 2 the list becomes [3, 2, 2].
			case Category.StageUnlock:
				WorldManager.worldMode = WorldManager.Mode.Normal;
				for (int i = 0; i < itemNum; i++) {
					// Stages beyond the current list length are appended, so the index i always
					// exists by the time StageSave reads it.
					if (SaveData.instance.data.stageStars.Count < i+1) {
						SaveData.instance.data.stageStars.Add(itemId);
					} else if (SaveData.instance.data.stageStars[i] < itemId) {
						SaveData.instance.data.stageStars[i] = itemId;
					}
					// World 0 is the normal mode and stage numbers start at 1, hence i+1.
					SaveData.instance.StageSave (0, i+1, SaveData.instance.data.stageStars[i]);
				}
				// Level is recalculated from the new stars only for normal mode; the difficult
				// branch below skips it.
				SaveData.instance.SetLevelFromStar (true);
				if (reloadScene) {
					SceneManager2.instance.Load (Application.loadedLevelName);
				}
				break;
			// Same star raising for the difficult list, saved under world 1.
			case Category.DifficultStageUnlock:
				WorldManager.worldMode = WorldManager.Mode.Difficult;
				for (int i = 0; i < itemNum; i++) {
					if (SaveData.instance.stageStarsData.difficult.Count < i+1) {
						SaveData.instance.stageStarsData.difficult.Add(itemId);
					} else if (SaveData.instance.stageStarsData.difficult[i] < itemId) {
						SaveData.instance.stageStarsData.difficult[i] = itemId;
					}
					SaveData.instance.StageSave (1, i+1, SaveData.instance.stageStarsData.difficult[i]);
				}
				if (reloadScene) {
					SceneManager2.instance.Load (Application.loadedLevelName);
				}
				break;
			case Category.Cat:
			case Category.Bed:
			case Category.Bowl:
			case Category.Pool:
			case Category.Ground:
			case Category.Toy:
			case Category.Food:
			case Category.BackGround:
			case Category.Fence:
			case Category.Hurdle:
			case Category.Decoration:
			case Category.Wheel:
			case Category.Slide:
			case Category.Swing:
				// Cat (41) becomes 1, Bed (42) becomes 2, and so on up to Swing (54) at 14, so
				// ORMAccess.CategoryType must follow this order.
				var categoryType = (ORMAccess.CategoryType)((int)category - (int)Category.Cat + 1);
				MainManager.instance.GetCatGift (categoryType, itemId, scale);
				// A new cat is also written to the user cat list, so it is reloaded here before
				// any scene reload.
				if (categoryType == ORMAccess.CategoryType.Cat) {
					SaveData.instance.LoadUserCat ();
				}
				if (reloadScene) {
					SceneManager2.instance.Load (Application.loadedLevelName);
				}
				break;
			case Category.Collection:
				// itemId is 1-based, and the count rises only from 0 or below, so a duplicate
				// grant leaves an owned entry at its current count.
				if (SaveData.instance.collectionNumList [itemId - 1] <= 0) {
					SaveData.instance.collectionNumList [itemId - 1]++;
				}
				break;
			// itemId is read as the DressUp.Type, and the returned value comes from GetDress after
			// the grant.
			case Category.DressUpGacha:
				SaveData.instance.GetDressItem ((DressUp.Type)itemId, itemNum);
				retNum = SaveData.instance.GetDress((DressUp.Type)itemId, itemNum);
				break;
			// Tops up lives to at least 5 and sets the timer to itemNum, replacing any remaining
			// time rather than adding to it.
			case Category.StageFree:
				if (SaveData.instance.data.chancePoint < 5) {
					SaveData.instance.data.chancePoint = 5;
				}
				SaveData.instance.data.stageFreeTimer = itemNum;
				break;
			case Category.StrokeFree:
				SaveData.instance.data.strokeFreeTimer = itemNum;
				break;
			case Category.CollectionGacha:
				break;
			}
			// Saves on every call, including categories that change nothing, so callers need not
			// save again.
			SaveData.instance.Save ();
			return retNum;
		}
}

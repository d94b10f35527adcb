// The scenes as the engine would load them from scene files: each object made in code, with its
// inspector fields set (private [SerializeField] ones too).
using System.Collections.Generic;
using System.Reflection;
using Cross.Android;
using Cross.Android.Ad;
using Cross.WebService;
using UnityEngine;

/// <summary>
/// Builds each scene as a tree of GameObjects in code and links their components to one another.
/// Public fields are assigned directly, and private serialized fields go through Set.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Program accepts only these names, and Build has a case for each, so a scene must be added to
	/// both places.
	/// </summary>
	public static readonly string[] Names = { "Title", "Wheel", "Gacha", "Shop", "Ads", "Line", "Cage" };
	/// <summary>
	/// Sprite gives every sprite this atlas; Common replaces it at the start of each build, so
	/// sprites always get the atlas of the scene being built.
	/// </summary>
	static UIAtlas normalAtlas;

	// Loads a scene by name, as Application.LoadLevel does.
	public static void Load(string name)
	{
		// Build is installed as the engine's level builder before the load is requested.
		Engine.levelBuilder = Build;
		Application.LoadLevel(name);
	}

	/// <summary>
	/// Returns true when it knows the name and has built the scene. Every known scene runs Common
	/// first, so the scene builders can rely on normalAtlas and on the SaveData, MainManager and
	/// LoadManager objects. Cage builds only these common objects.
	/// </summary>
	static bool Build(string name)
	{
		switch (name) {
		case "Title": Common(); Title(); return true;
		case "Wheel": Common(); Wheel(); return true;
		case "Gacha": Common(); Gacha(); return true;
		case "Shop": Common(); Shop(); return true;
		case "Ads": Common(); Ads(); return true;
		case "Line": Common(); Line(); return true;
		case "Cage": Common(); return true;
		}
		// An unknown name builds nothing.
		return false;
	}

	// What every scene holds: save data, main manager, the fade and the scene manager.
	static void Common()
	{
		Add<SaveData>(Make("SaveData"));
		var atlases = Make("Atlases");
		// The holder is inactive, so it is hidden along with every atlas under it, and Program's
		// Show stops at it because Show checks activeSelf.
		atlases.SetActive(false);
		// This must come before the first Sprite call further down, because Sprite reads
		// normalAtlas.
		normalAtlas = Add<UIAtlas>(Make("NormalAtlas", atlases));
		var main = Add<MainManager>(Make("MainManager"));
		main.audioSource = Add<AudioSource>(main.gameObject);
		// PlaySound indexes soundList by SoundType, so the clips follow the enum order: BuyItem,
		// then Wheel.
		main.soundList = new[] { new AudioClip { name = "BuyItem" }, new AudioClip { name = "Wheel" } };
		main.catAtlasList = new MainManager.CatAtlasList {
			itemAtlas = Add<UIAtlas>(Make("ItemAtlas", atlases)),
			shopAtlas = Add<UIAtlas>(Make("ShopAtlas", atlases)),
			normalSprite = Sprite("NormalSprite", atlases, string.Empty),
		};
		// Adds one atlas per cat id, from 1 to BuyCatDataMax, so GetAtlas(catId) reading
		// catAtlas[catId - 1] finds CatAtlas{catId}; catId 1 gives index 0, which is CatAtlas1.
		for (int i = 1; i <= BuyDiamondWindow.BuyCatDataMax; i++) {
			main.catAtlasList.catAtlas.Add(Add<UIAtlas>(Make("CatAtlas" + i, atlases)));
		}
		var load = Add<LoadManager>(Make("LoadManager"));
		// The black fade sprite is a child of the LoadManager object, and the scene manager gets
		// that same LoadManager.
		load.background = Sprite("Fade", load.gameObject, "black");
		Add<SceneManager2>(Make("SceneManager")).loadManager = load;
	}

	static void Title()
	{
		Add<CommonService>(Make("CommonService"));
		var ad = Make("TitleAd");
		// The ad opener and its AdController share one object.
		Add<TitleAdOpner>(ad).adController = Add<AdController>(ad);
		Add<InviteShareButton>(Make("Invite"));
	}

	static void Wheel()
	{
		var root = Make("WheelGame");
		var game = Add<WheelGame>(root);
		// The wheel, the target ring and the hamster all sit at (0, 165) under the root, so they
		// share one centre.
		var wheel = Make("Wheel", root, 0, 165);
		var wheelManager = Add<WheelManager>(wheel);
		wheelManager.itemSprite = Add<UISprite>(wheel);
		game.wheelCollider = Add<SphereCollider>(wheel);
		// Radius 60 in the wheel object's local units.
		game.wheelCollider.radius = 60;
		var ring = Make("TargetRing", root, 0, 165);
		var hamster = Make("Hamster", root, 0, 165);
		var cat = Add<CatManager>(hamster);
		cat.catSprite = Add<UISprite>(hamster);
		var panel = Make("GamePanel", root);
		// The panel starts inactive. Each of its four buttons calls the root method that has the
		// same name as the button.
		panel.SetActive(false);
		foreach (var method in new[] { "Shoot", "ReStart", "ReStartOne", "Slow" }) {
			Button(method, panel, root, method, null);
		}
		// Set looks fields up by name, so a misspelled name makes GetField return null and
		// SetValue throw.
		Set(game, "catManager", cat);
		Set(game, "wheelManager", wheelManager);
		Set(game, "targetRotate", ring);
		// The ring's target pivots at the ring's own centre, while the player's ball pivots 30
		// above the root.
		Set(game, "targetBase", Target("Target", ring, 0));
		Set(game, "targetPlayerBase", Target("Ball", root, 30));
		Set(game, "activeFalse", panel);
		Set(game, "wheelGameButton", Button("Play", root, root, "Play", null));
	}

	// A ball on a pivot: the ball and its collider 80 below the pivot, the needle between them.
	static WheelTarget Target(string name, GameObject parent, float y)
	{
		// The pivot is at (0, y) and the ball hangs 80 below it, so turning the pivot swings the
		// ball on a radius of 80.
		var pivot = Make(name, parent, 0, y);
		var target = Add<WheelTarget>(pivot);
		var ball = Make(name + "Ball", pivot, 0, -80);
		target.ball = Add<UISprite>(ball);
		target.ball.spriteName = "ball";
		target.ball.SetDimensions(50, 50);
		// The collider's radius of 20 is smaller than half the 50-unit sprite.
		target.collider = Add<SphereCollider>(ball);
		target.collider.radius = 20;
		target.needle = Sprite(name + "Needle", pivot, "needle");
		// At -40 the needle is halfway between the pivot and the ball, and its height of 80
		// matches that distance.
		target.needle.transform.localPosition = new Vector3(0, -40, 0);
		target.needle.SetDimensions(4, 80);
		return target;
	}

	static void Gacha()
	{
		var root = Make("Gacha");
		var gacha = Add<GachaTest>(root);
		var animation = Make("GachaAnimation", root);
		// The clip lasts 2 seconds; the next line fetches the same Animator back through
		// GetComponent.
		Add<Animator>(animation).length = 2f;
		Set(gacha, "gachaAnimator", animation.GetComponent<Animator>());
		Set(gacha, "gachaItemSprite", Sprite("GachaItem", animation, string.Empty));
		Set(gacha, "gachaItemNum", Label("GachaItemNum", animation, string.Empty));
		gacha.ballSprite = Sprite("GachaBall", animation, "gacha_4");
		var hamster = Make("DressHamster", root);
		gacha.hamsterAnimation = Add<HamsterAnimation>(hamster);
		// HamsterAnimation indexes dressSprites by DressUp.Type, so the order is head, clothes,
		// face.
		gacha.hamsterAnimation.dressSprites = new[] { Sprite("DressHead", hamster, string.Empty), Sprite("DressClothes", hamster, string.Empty), Sprite("DressFace", hamster, string.Empty) };
		// The dressed hamster stays hidden until something activates it.
		hamster.SetActive(false);
		gacha.priceLabel = Label("Price", root, string.Empty);
		gacha.priceLabelDress = Label("PriceDress", root, string.Empty);
		gacha.coinNum = Label("Coins", root, string.Empty);
		gacha.payItemSprite = Sprite("PayItem", root, string.Empty);
		gacha.payItemSpriteDress = Sprite("PayItemDress", root, string.Empty);
		gacha.skipObject = Button("Skip", root, root, "TouchSkipObject", null);
		Button("Roulette", root, root, "OpenCollectionRouletteWindow", null);
		Button("Cage", root, root, "TouchCage", null);
		// Button19 and Button20 index BuyDiamondButton.itemList. Each roulette gets its own
		// prefixed window, and on a paid purchase it sends TouchStart to the root with "1" or "2".
		gacha.collectionRouletteButton = ShopButton("CollectionRouletteButton", BuyDiamondButton.ButtonType.Button19, BuyWindow("Collection", null, null), root, "TouchStart", "1");
		gacha.dressUpButton = ShopButton("DressRouletteButton", BuyDiamondButton.ButtonType.Button20, BuyWindow("Dress", null, null), root, "TouchStart", "2");
	}

	static void Shop()
	{
		// With no target, the purchase calls GetItem on the button itself. Button3 grants 1000
		// coins for 10 diamonds, and Button0 grants 10 diamonds for 120 cash.
		var coinTopUp = ShopButton("CoinTopUp", BuyDiamondButton.ButtonType.Button3, null, null, "GetItem", null);
		var diamondPack = ShopButton("DiamondPack", BuyDiamondButton.ButtonType.Button0, null, null, "GetItem", null);
		// The window's DiamondPlus and CoinPlus buttons call OpenBuyWindow on the two top-up
		// buttons, which loads those items into this same window.
		var window = BuyWindow(string.Empty, Button("DiamondPlus", null, diamondPack.gameObject, "OpenBuyWindow", null), Button("CoinPlus", null, coinTopUp.gameObject, "OpenBuyWindow", null));
		// The window can only be made after the two buttons exist, so they get it here;
		// OpenBuyWindow writes into window, so they need it before they are opened.
		coinTopUp.window = diamondPack.window = window;
		// Button7 sells a hammer for 300 coins, and Button5 sells 5 lives for 5 diamonds.
		ShopButton("HammerItem", BuyDiamondButton.ButtonType.Button7, window, null, "GetItem", null);
		ShopButton("LifeItem", BuyDiamondButton.ButtonType.Button5, window, null, "GetItem", null);
	}

	// A shop button; a paid purchase calls method on target, or on the button itself.
	static BuyDiamondButton ShopButton(string name, BuyDiamondButton.ButtonType type, BuyDiamondWindow window, GameObject target, string method, string param)
	{
		var button = Add<BuyDiamondButton>(Make(name));
		button.buttonType = type;
		button.window = window;
		// A null target falls back to the button's own object.
		button.buySccessMethodList.Add(new CallMethod { sendObject = target ?? button.gameObject, methodName = method, stringParam = param });
		return button;
	}

	// The purchase dialog: a window whose content holds the texts and the Yes and No buttons.
	static BuyDiamondWindow BuyWindow(string prefix, GameObject plusButton, GameObject coinButton)
	{
		// The prefix keeps the object names apart when a scene holds several windows, as Gacha
		// does.
		var go = Make(prefix + "BuyWindow");
		var buy = Add<BuyDiamondWindow>(go);
		Add<BillingControllerCustom>(go);
		var content = Make(prefix + "BuyWindowContent", go);
		buy.window = Add<MessageWindow>(go);
		buy.window.content = content;
		// The title and the window's label are the same UILabel.
		buy.title = buy.window.label = Label(prefix + "Title", content, string.Empty);
		buy.text = Label(prefix + "Text", content, string.Empty);
		buy.text2 = Label(prefix + "Text2", content, string.Empty);
		buy.diamondText = Label(prefix + "PriceText", content, string.Empty);
		buy.itemSprite = Sprite(prefix + "ItemSprite", content, string.Empty);
		buy.yesButton = Button(prefix + "Yes", content, go, "BuyStart", null);
		buy.yesButton.transform.localPosition = new Vector3(-100, -120, 0);
		// No calls Close on the window object, and Yes calls BuyStart.
		Button(prefix + "No", content, go, "Close", null);
		buy.plusButton = plusButton;
		buy.coinButton = coinButton;
		// These start empty; OpenBuyWindow later replaces buySccessMethodList with the list of the
		// button that opened the window.
		buy.buySccessMethodList = new List<CallMethod>();
		buy.buyCloseMethodList = new List<CallMethod>();
		buy.titleJp = buy.titleEn = buy.textJp = buy.textEn = string.Empty;
		return buy;
	}

	static void Ads()
	{
		// Only the plain button gets the heart, the info labels and the animation filter.
		AdsButton("Unity Ads Button", false);
		AdsButton("Roulette Ads Button", true);
	}

	static void AdsButton(string name, bool roulette)
	{
		var go = Make(name);
		var button = Add<UnityAdsButton>(go);
		var icon = Sprite(name + " Icon", go, "movie");
		// openFlag is true but the object is inactive, so MessageWindow.Update does not run and
		// the window stays hidden until its object is activated.
		var load = Window(name + " LoadWindow", true);
		load.gameObject.SetActive(false);
		var getItem = Window(name + " GetItemWindow", false);
		var info = Window(name + " InfoWindow", true);
		Set(button, "buttonObject", icon.gameObject);
		Set(button, "loadWindow", load);
		Set(button, "getItemWindow", getItem);
		// The item sprite sits in the get-item window's content, so it shows only while that
		// window is open.
		Set(button, "getItemSprite", Sprite(name + " GetItemSprite", getItem.content, string.Empty));
		Set(button, "infoWindow", info);
		Set(button, "rouletteFlag", roulette);
		if (!roulette) {
			Set(button, "heartSprite", Sprite(name + " Heart", info.content, "heart"));
			Set(button, "infoLabel", Label(name + " Info", info.content, string.Empty));
			Set(button, "restNumLabel", Label(name + " Rest", info.content, string.Empty));
			var filter = Make(name + " AnimationFilter");
			filter.SetActive(false);
			Set(button, "animationFilter", filter);
		}
	}

	static void Line()
	{
		var go = Make("LineButton");
		var line = Add<LineSendMessageButtonCustom>(go);
		// These private fields take a send limit of 3 and type 0.
		Set(line, "limit", 3);
		Set(line, "type", 0);
		line.buttonLabel = Label("LineLabel", go, string.Empty);
		line.errorWindow = Window("ErrorWindow", false);
		// The error label and the window's label are one UILabel, so text written through either
		// one shows in the window.
		line.errorLabel = line.errorWindow.label;
	}

	// A window with a label in its content, which shows while it is open.
	static MessageWindow Window(string name, bool open)
	{
		var go = Make(name);
		var window = Add<MessageWindow>(go);
		window.openFlag = open;
		// MessageWindow.Update turns this content on and off from openFlag each frame, which hides
		// the label with it.
		window.content = Make(name + " Content", go);
		window.label = Label(name + " Label", window.content, string.Empty);
		return window;
	}

	// A tappable object whose TouchMessage calls method on target.
	static GameObject Button(string name, GameObject parent, GameObject target, string method, string param)
	{
		var go = Make(name, parent);
		// TouchMessage's sendObjects gets one CallMethod that aims method at target.
		Add<TouchMessage>(go).sendObjects.Add(new CallMethod { sendObject = target, methodName = method, stringParam = param });
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text)
	{
		var label = Add<UILabel>(Make(name, parent));
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, GameObject parent, string spriteName)
	{
		var sprite = Add<UISprite>(Make(name, parent));
		// Every sprite uses the current scene's normal atlas.
		sprite.atlas = normalAtlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		if (parent != null) {
			// A null parent leaves the object at the scene root.
			go.transform.parent = parent.transform;
		}
		// This is set after parenting, so x and y are relative to the parent.
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component, new()
	{
		return go.AddComponent<T>();
	}

	// The inspector: sets a serialized field, private ones too.
	static void Set(object target, string field, object value)
	{
		// Searches public and non-public instance fields of the runtime type, so a private
		// [SerializeField] is found too.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}
}

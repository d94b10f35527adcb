/*
 * Runs a throwing mini-game around a spinning wheel. Settings come from a web service into static
 * fields, and a row of player balls waits below a ring of targets. Load fetches the game list and
 * sets WheelGameFlag only when entry 0 has both a data and a time string. LoadGameData then parses
 * one entry into the static settings and the rhythm step list, and Init builds the ring targets
 * and the player row from those values, so settings have to be parsed before the first Init. Each
 * frame, Update feeds the current rhythm step into the wheel, turns the target ring, keeps the
 * cat's motion matched to the wheel speed and slides queued balls toward their slots. WheelTarget
 * reports each collision back through RemoveTargetPlayer, Success and Miss, and ReStart or
 * ReStartOne replace the balls that have been used.
 */
using UnityEngine;
using System.Collections.Generic;
using ObveZa.MonoBehaviour.WWW.Json;
using System.Linq;
using System;

public class WheelGame : MonoBehaviour {
	/* ゲームに登録されているデータ */
	public static bool WheelGameFlag = false;
	/// <summary>
	/// Acceleration pushed to the wheel every frame. A rhythm step overwrites it with its
	/// plusSpeed, and a step whose plusSpeed is -1 restores WheelAddRotaionPowerDefault.
	/// </summary>
	public static float WheelAddRotaionPower = 22f;
	public static float WheelAddRotaionPowerDefault = 22f;
	/// <summary>
	/// Update raises this to the current step's speed when that is higher but never lowers it.
	/// WheelMinPower is set to each step's speed.
	/// </summary>
	public static float WheelMaxPower = 50f;
	public static float WheelMinPower = 50f;
	/// <summary>
	/// Upward speed of a thrown ball in local units per second, read by WheelTarget.Update.
	/// </summary>
	public static float PlayerSpeed = 800;
	/// <summary>
	/// Ring targets are spread evenly, so 3 gives targets at 120, 240 and 360 degrees.
	/// </summary>
	public static int TargetNum = 2;
	public static int TargetPlayerNum = 10;
	/// <summary>
	/// Pixel size the ring target sprite is resized to. PlayerBallScale does the same for player
	/// balls, and each collider is scaled by the same ratio.
	/// </summary>
	public static int BallScale = 35;
	public static int PlayerBallScale = 35;
	/// <summary>
	/// Distance a queued ball moves in one frame. It is not multiplied by deltaTime, so the speed
	/// depends on frame rate.
	/// </summary>
	public static float PlayerPosSpeed = 5f;
	public static float SlowTimeScale = 0.1f;
	public static float SlowTime = 5f;
	/// <summary>
	/// Gap between stacked balls before it is scaled by the player ball's resize ratio into
	/// PlayerOffsetYMultiRatio.
	/// </summary>
	public static float PlayerOffsetY = 30f;
	/// <summary>
	/// Slot of the front ball. Update uses only its y value, and later balls stack downward from
	/// it.
	/// </summary>
	public static Vector3 PlayerPosY = new Vector3(0,30,0);
	public static Vector3 WheelPos = new Vector3(0f, 165f, 0f);

    /// <summary>
    /// Turns wheel power into ring degrees per second. For example, power 50 turns the ring 250
    /// degrees a second.
    /// </summary>
    private const float RotPower = 5f;
    /// <summary>
    /// Wheel power at which the cat's Wheel sprite keeps its original change time. At power 160 the
    /// interval is halved, and at 40 it is doubled.
    /// </summary>
    private const float SpriteChangeDefaultWheelPower = 80f;

    public string wheelGameName = string.Empty;

    [SerializeField] CatManager catManager;
    [SerializeField] WheelManager wheelManager;
    public SphereCollider wheelCollider;
	[SerializeField] GameObject targetRotate;
    [SerializeField] WheelTarget targetBase;
    [SerializeField] WheelTarget targetPlayerBase;
    [SerializeField] GameObject activeFalse;
    [SerializeField] GameObject wheelGameButton;
	[SerializeField] UISprite background;
	[SerializeField] UISprite filter;

    /// <summary>
    /// Ring targets. targetPlayerList holds queued and flying balls in row order. shootList holds
    /// balls that have hit something and wait to be destroyed by ReStart or ReStartOne.
    /// </summary>
    private List<WheelTarget> targetList = new List<WheelTarget>();
	private List<WheelTarget> targetPlayerList = new List<WheelTarget>();
	private List<WheelTarget> shootList = new List<WheelTarget>();

	/// <summary>
	/// Last parsed server response. Because it is static, every instance shares it.
	/// </summary>
	private static WebDataList GameData;
	/// <summary>
	/// Counts scaled time, so Slow stores SlowTime multiplied by SlowTimeScale. With 5 and 0.1 that
	/// gives 0.5, which runs out after 5 real seconds.
	/// </summary>
	private float slowTimer;
	private float spriteDefaultChangeTime = 0.5f;
	/// <summary>
	/// Gap between stacked balls after resizing. For example, 30 × 35 / 70 = 15 for a 70-pixel
	/// template ball.
	/// </summary>
	private float PlayerOffsetYMultiRatio;
	/// <summary>
	/// Index into wheelTimeList and the seconds spent on that step. LoadGameData resets the index.
	/// </summary>
	private int wheelTimeIndex;
	private float wheelTimer;
	
	private bool initFlag = false;
	private bool createTargetPlayer = false;
	private bool setWheel = false;
	private bool gameOver = false;

	private Vector3 pos = new Vector3(0f, 0f, 0f);
	
	/// <summary>
	/// Static, so every instance reads the steps of the entry parsed last.
	/// </summary>
	private static List<WheelTime> wheelTimeList = new List<WheelTime>();

	/// <summary>
	/// Both managers are required. Each instance that starts triggers its own fetch of the game
	/// list.
	/// </summary>
	private void Start() {
		if(catManager == null || wheelManager == null) {
			return;
		}
		Load();
	}

    /// <summary>
    /// The first call sets up the cat and builds the targets and the player row. Later calls only
    /// restart the round.
    /// </summary>
    private void Init() {
		if(initFlag == false) {
			wheelGameName = this.name;
			// The cat faces either way with even odds.
			catManager.catSprite.flip = UnityEngine.Random.Range(0, 2) == 0 ? UISprite.Flip.Nothing : UISprite.Flip.Horizontally;
	        catManager.ChangeCatCage();
			// Read before Update starts rescaling changeTime, so later speed changes always scale
			// from the prefab's value.
			spriteDefaultChangeTime = catManager.CatMotion[(int)CatManager.MotionType.Wheel].changeTime;			
			// Sets very long motion times and chains the successors: Wheel loops to itself, the
			// motion after Wheel goes to GiveUp, GiveUp goes to Sleep, and Sleep goes to Walk.
			catManager.CatMotion[(int)CatManager.MotionType.Wheel].motionTime = 9999999f;
			catManager.CatMotion[(int)CatManager.MotionType.Wheel].nextMotionType = CatManager.MotionType.Wheel;
			catManager.CatMotion[(int)CatManager.MotionType.Wheel + 1].motionTime = 9999999f;
			catManager.CatMotion[(int)CatManager.MotionType.Wheel + 1].nextMotionType = CatManager.MotionType.GiveUp;
			catManager.CatMotion[(int)CatManager.MotionType.GiveUp].motionTime = 9999999f;
			catManager.CatMotion[(int)CatManager.MotionType.GiveUp].nextMotionType = CatManager.MotionType.Sleep;
			catManager.CatMotion[(int)CatManager.MotionType.Sleep].motionTime = 9999999f;
			catManager.CatMotion[(int)CatManager.MotionType.Sleep].nextMotionType = CatManager.MotionType.Walk;
			CreateTarget();
	        CreateTargetPlayer(TargetPlayerNum);
			initFlag = true;
		} else {
			ReStart();
		}
    }

	/// <summary>
	/// Each value's position in the '_'-separated data string. SetData casts the position to this
	/// enum, so "800_50_22" sets BallSpeed 800, WheelSpeed 50 and WheelPlusSpeed 22.
	/// </summary>
	public enum DataType {
		BallSpeed,      //ボールがKueの位置まで移動する速さ
		WheelSpeed,     //ホイールの速度
		WheelPlusSpeed, //ホイールの増加速度
		TargetNum,      //狙われるもの数
		BallNum,        //手に持っているボールの数
		StockSpeed,     //ままが用意しているボールの感覚
		SlowTimeScale,  //リズムバトルのスローのタイムスケール
		SlowTime,       //リズムバトルのスローが起きる時間
		TargetScale,    //Kueボールが当たる判定部分の大きさ
		BallScale,      //ボールの大きさ
		BallOffset,     //ボールが次に移動する位置
		BallPos,        //ボールの最初の位置（Y座標のみ）
		WheelPos        //回し車の位置

	}

	private void Play() {
		// Parses the entry for this attack and then advances the counter through 0, 1, 2 and back
		// to 0. Init runs afterwards, so the first Init builds targets from the fresh TargetNum
		// and scales. If the entry is missing, the flag is cleared and the old settings stay in
		// place.
		LoadGameData(attackCount);
		attackCount++;
		if(attackCount>2)
		{
			attackCount=0;
		}

		Init();
		// Update returns while this object is inactive in the hierarchy, so enabling it starts the
		// game.
		if(activeFalse!=null) {
			activeFalse.SetActive(true);
		}
	}


	private void SwitchBG()
	{
		if(background!=null)
		{
			switch(TestColor)
			{
			case 0:
				filter.color=Color.black;
				SetFilterActive(true);
				break;
			case 1:
				filter.color=Color.white;
				SetFilterActive(true);
				break;
			case 2:
				filter.color=Color.gray;
				SetFilterActive(true);
				break;
			case 3:
				filter.color=Color.cyan;
				SetFilterActive(true);
				break;
			case 4:
				filter.color=Color.green;
				SetFilterActive(true);
				break;
			case 5:
				background.spriteName="bg_1";
				SetFilterActive(false);
				break;
			case 6:
				background.spriteName="bg_1";
				SetFilterActive(false);
				break;
			case 7:
				background.spriteName="bg_2";
				SetFilterActive(false);
				break;
			case 8:
				background.spriteName="bg_3";
				SetFilterActive(false);
				break;
			case 9:
				background.spriteName="bg_6";
				SetFilterActive(false);
				break;
			}
			filter.alpha=TestAlpha;
			TestColor++;
			if(TestColor>9)
			{
				TestColor=0;
				TestAlpha-=0.25f;
				if(TestAlpha<0)
				{
					TestAlpha=1;
				}
			}
		}
	}
	private void SetFilterActive(bool filterActive)
	{
		filter.gameObject.SetActive(filterActive);
		background.gameObject.SetActive(!filterActive);
	}

	/// <summary>
	/// Static, so the entry cycle continues across instances and plays.
	/// </summary>
	private static int attackCount=0;
	private static int TestColor=0;
	private static float TestAlpha=1;





    //ターゲットの作成
    private void CreateTarget() {
        // Without a template, no ring targets are made.
        if(targetBase == null) {
            return;
        }
        if(targetBase.ball != null && targetBase.collider != null) {
			// Scales the collider by the same ratio as the sprite. The ratio is read from the old
			// width, which is why this comes before SetDimensions. For example, a radius of 20
			// with a width of 70 and BallScale 35 becomes 10.
			targetBase.collider.radius = targetBase.collider.radius * BallScale / targetBase.ball.width;
            targetBase.ball.SetDimensions(BallScale, BallScale);
        }
		WheelTarget target = null;
		// Guards against dividing by zero. A TargetNum of zero or less builds nothing.
		float offsetDegree = TargetNum <= 0 ? 0f : 360f / TargetNum;
		for(int i = 0, max = TargetNum; i < max; i++) {
            target = Instantiate(targetBase);
			target.transform.parent = targetBase.transform.parent;
			target.transform.localPosition = targetBase.transform.localPosition;
			target.transform.localScale = targetBase.transform.localScale;
			target.transform.localEulerAngles = new Vector3(0f, 0f, offsetDegree * (i + 1));
			target.wheelGame = this;
			target.gameObject.SetActive(true);
			targetList.Add(target);
		}
		// The template is hidden once cloned, so only the copies take part in the game.
		targetBase.gameObject.SetActive(false);
    }

    //一列分のターゲットの作成
	private void CreateTargetPlayer(int createNum) {
	    if(targetPlayerBase == null) {
	        return;
	    }
		float ratio;
		float base_radius;
		// Runs once, because scaling the template again would compound the collider radius.
		if(createTargetPlayer == false) {
			ratio = 1f;
			base_radius = 0f;
			if(targetPlayerBase.ball != null && targetPlayerBase.collider != null) {
				base_radius = targetPlayerBase.ball.width;
				ratio = (float)PlayerBallScale / targetPlayerBase.ball.width;
				targetPlayerBase.collider.radius = targetPlayerBase.collider.radius * ratio;
				targetPlayerBase.ball.SetDimensions(PlayerBallScale, PlayerBallScale);
			}
			if(wheelCollider != null) {
				// The wheel collider grows by half the shrink in the ball's width. For example, a
				// base of 70 at ratio 0.5 adds 17.5, and a ratio above 1 shrinks it.
				wheelCollider.radius += base_radius * (1f - ratio) * 0.5f;
			}
			// The needle stays hidden until SetNeedleAnime shows it on a hit.
			targetPlayerBase.needle.alpha = 0f;
			PlayerOffsetYMultiRatio = PlayerOffsetY * ratio;
		}
	    WheelTarget target = null;
		for(int i = 0, max = createNum; i < max; i++) {
            target = Instantiate(targetPlayerBase);
			target.transform.parent = targetPlayerBase.transform.parent;
			// The slot comes from the current count. With 3 balls, an offset of 15 and a base of
			// 30, a new ball goes to y = -15.
			target.transform.localPosition = PlayerPosY + Vector3.down * PlayerOffsetYMultiRatio * targetPlayerList.Count;
			target.transform.localScale = targetPlayerBase.transform.localScale;
			target.transform.localEulerAngles = targetPlayerBase.transform.localEulerAngles;
			target.wheelGame = this;
			target.player = true;
			target.gameObject.SetActive(true);
			targetPlayerList.Add(target);
		}
		targetPlayerBase.gameObject.SetActive(false);
		createTargetPlayer = true;
	}

	/// <summary>
	/// Returns early, in order: when a reference is missing, when the game is not loaded, and when
	/// the game object is hidden.
	/// </summary>
	private void Update() {
        if(wheelManager == null || targetRotate == null) {
            return;
        }
        if(wheelGameButton != null) {
            wheelGameButton.SetActive(WheelGameFlag);
        }
		if(WheelGameFlag == false) {
			return;
		}
		if(activeFalse != null && activeFalse.activeInHierarchy == false) {
			return;
		}

		//リズムゲームのデータ
		if(wheelTimeList != null && wheelTimeList.Count > 0 && wheelManager.useFlag == true) {
			// Rhythm steps apply only while the wheel is switched on. Each step sets the wheel's
			// minimum speed.
			float speed = wheelTimeList[wheelTimeIndex].speed;		//狙われてるホイール（リズムゲームのメインとなるオブジェクト）の速度
			float plusSpeed = wheelTimeList[wheelTimeIndex].plusSpeed;		//狙われてるホイールの加算値
			if(WheelMaxPower < speed) {
				WheelMaxPower = speed;
			}
			WheelMinPower = speed;
			// A plusSpeed of -1 restores the default acceleration. A plusSpeed of -2 sets the
			// wheel's current power straight to the step speed. Any other value becomes the
			// acceleration.
			if(plusSpeed == -1f) {
				WheelAddRotaionPower = WheelAddRotaionPowerDefault;
			} else if(plusSpeed == -2f) {
				wheelManager.rotationPower = speed;
			} else {
				WheelAddRotaionPower = plusSpeed;
			}
				// Counts scaled seconds on the current step and wraps after the last one. For
				// example, steps lasting 3 s and 2 s repeat every 5 s.
				wheelTimer += Time.deltaTime;
				if(wheelTimer >= wheelTimeList[wheelTimeIndex].time) {
					wheelTimer = 0f;
					wheelTimeIndex++;
					if(wheelTimeIndex >= wheelTimeList.Count) {
						wheelTimeIndex = 0;
					}
				}
		}
		// Rewritten every frame, so values loaded mid-game take effect at once. Setting gameFlag
		// makes WheelManager treat MinPower as a floor it climbs back to.
		wheelManager.gameObject.transform.localPosition = WheelPos;
		wheelManager.AddRotaionPower = WheelAddRotaionPower;
		wheelManager.MaxPower = WheelMaxPower;
		wheelManager.MinPower = WheelMinPower;
		wheelManager.gameFlag = true;
		// The ring turns the opposite way when the wheel is flipped.
		targetRotate.transform.localEulerAngles += wheelManager.rotationPower * Time.deltaTime * Vector3.forward * (wheelManager.flipFlag == false ? 1 : -1) * RotPower;

        // Puts the cat on the wheel once, on the first active frame.
        if(setWheel == false && catManager != null) {
            setWheel = true;
            catManager.SetWheel(wheelManager, true);
        }
		if(setWheel == true && gameOver == false && catManager != null) {
			if(wheelManager.rotationPower <= 0f) {
				catManager.ChangeMotion(CatManager.MotionType.Sleep);
			}
			else {
				catManager.ChangeMotion(CatManager.MotionType.Wheel);
			}
			if(wheelManager.rotationPower > 0f) {
				// The sprite interval shrinks as power grows. For example, 0.5 s at power 40
				// becomes 1 s. The positive check keeps the division away from zero.
				catManager.CatMotion[(int)CatManager.MotionType.Wheel].changeTime = spriteDefaultChangeTime * (SpriteChangeDefaultWheelPower / wheelManager.rotationPower);
				// Keeps the timer below a shortened interval.
				if(catManager.changeTimer >= catManager.CatMotion[(int)CatManager.MotionType.Wheel].changeTime) {
					catManager.changeTimer = catManager.CatMotion[(int)CatManager.MotionType.Wheel].changeTime - 0.001f;
				}
			}
		}	
		float posY = 0f;
		bool posDone = false;
		// Counts flying balls met so far, so that each ball behind them takes the slot one place
		// higher.
		int i_shoot = 0;
		for(int i = 0, max = targetPlayerList.Count; i < max; i++) {
			if(targetPlayerList[i] == null) {
				continue;
			}
			if(targetPlayerList[i].shoot == true) {
				i_shoot++;
				continue;
			}
			// A ball that is already ready keeps its place.
			if(targetPlayerList[i].ready == true) {
				continue;
			}
			posDone = false;
			pos = targetPlayerList[i].transform.localPosition;
		    // For example, i = 2 with one shot ahead, an offset of 15 and a base of 30 gives 30 -
		    // 15 = 15.
		    posY = PlayerPosY.y + Vector3.down.y * PlayerOffsetYMultiRatio * (i - i_shoot);
			if(pos.y > posY) {
				// Steps a fixed amount per frame and snaps to the slot once it passes.
				pos -= Vector3.up * PlayerPosSpeed;
				if(pos.y <= posY) {
					pos.y = posY;
					posDone = true;
				}
			}
			else if(pos.y < posY) {
				pos.y += PlayerPosSpeed;
				if(pos.y >= posY) {
					pos.y = posY;
					posDone = true;
				}
			}
			else if(pos.y == posY) {
				posDone = true;
			}
			targetPlayerList[i].transform.localPosition = pos;
			// Only the front ball is ever marked ready, so it is the only one Shoot can fire.
			if(i == 0) {
				if(posDone == true) {
					targetPlayerList[i].ready = true;
				}
			}
		}

		// When the slow period ends, normal time returns.
		if(slowTimer > 0f) {
			slowTimer -= Time.deltaTime;
			if(slowTimer <= 0f) {
				slowTimer = 0f;
				Time.timeScale = 1f;
			}
		}
	}

	//プレイヤーが飛ばす！
	private void Shoot() {
		// Fires the first ready ball. It stops at any earlier ball still in flight, so only one
		// ball flies at a time, and it does nothing after a miss.
		if(targetPlayerList == null || targetPlayerList.Count <= 0 || gameOver == true) {
			return;
		}
        for(int i = 0, max = targetPlayerList.Count; i < max; i++) {
			if(targetPlayerList[i] == null) {
				continue;
			}
			if(targetPlayerList[i].shoot == true) {
			    return;
			}
			if(targetPlayerList[i].ready == true) {
				Debug.Log("Shoot");
				targetPlayerList[i].shoot = true;
			    break;
			}
		}
	}

	//失敗
	public void Miss(WheelTarget target) {
		// Stops the wheel and puts the cat into its give-up state. gameOver blocks Shoot and the
		// motion syncing until ReStartHamster clears it.
		Debug.Log("Miss");
		catManager.SetGiveUp(wheelManager);
		wheelManager.Stop();
		gameOver = true;
		shootList.Add(target);
	}

	//成功
	public void Success(WheelTarget target) {
		Debug.Log("Success");
		if(target == null) {
			return;
		}
		// Moves the ball onto the ring at the targets' position so that it turns with them.
		// Clearing player lets other balls' collision checks treat it as an obstacle.
		target.transform.parent = targetBase.transform.parent;
		target.transform.localPosition = targetBase.transform.localPosition;
		target.transform.localScale = targetBase.transform.localScale;
		target.player = false;
		target.SetNeedleAnime();
		shootList.Add(target);
	}

    //プレイヤーのターゲットを削除（見えなくする）
	public void RemoveTargetPlayer(WheelTarget target) {
		// Removing the front ball lets the next one become index 0, slide up and become ready.
		if(targetPlayerList != null) {
			targetPlayerList.Remove(target);
		}
	}

	//再開させる
	public void ReStart() {
		// Destroys every ball that hit, counts the non-null ones and appends that many new balls
		// to the row. It does nothing when shootList is empty.
		if(shootList.Count > 0) {
			int setNum = 0;
			for(int i = 0, max = shootList.Count; i < max; i++) {
				if(shootList[i] == null) {
					continue;
				}
				Destroy(shootList[i].gameObject);
				setNum++;
			}
			shootList.Clear();
			CreateTargetPlayer(setNum);
			ReStartHamster();
		}
	}

	//再開させる（一境は１つ）
	public void ReStartOne() {
		// Replaces only the most recent ball that hit.
		if(shootList.Count > 0) {
			Destroy(shootList[shootList.Count - 1].gameObject);
			shootList.RemoveAt(shootList.Count - 1);
			CreateTargetPlayer(1);
			ReStartHamster();
		}
	}
	
	//たべものを再度与える
	private void ReStartHamster() {
		// Puts the cat back on the wheel only after a miss ended the round.
		if(gameOver == true) {
			catManager.SetWheel(wheelManager, true);
			gameOver = false;
		}
	}

	//時間を遅くする
	public void Slow() {
		// The timer is stored in scaled time, so the slow period lasts SlowTime real seconds.
		Time.timeScale = SlowTimeScale;
		slowTimer = SlowTime * SlowTimeScale;
	}
	
	/* Webからゲームの情報を読み込み */
	public static void Load() {
		//最新ゲーム情報を読み込む
		JsonOperation jo = JsonManager.Create("http://app.example:8080/HamsterLife2Web/rest/user/loadWheelGameList", LoadSuccess, LoadFailure, null, "device_id", Global.deviceId);
		jo.Start();
	}
	
	//読み込み成功時
	private static void LoadSuccess(JsonOperation jo) {
		// A null operation counts as a failure. Only entry 0 is checked here, and LoadGameData
		// checks the others when they are used.
		if(jo == null) {
			//データの読み込みに失敗
			LoadFailure(jo);
			return;
		}

		GameData = jo.GetJson<WebDataList>();
		if(CheckData(0) == false) {
			LoadFailure(jo);
			return;
		}
		WheelGameFlag = true;
	}
	
	//読み込み失敗時
	private static void LoadFailure(JsonOperation jo) {
		WheelGameFlag = false;
	}

	private static bool CheckData(int index) {
		// True only when entry index exists and both its data and time strings are non-empty.
		if(GameData == null || GameData.wheel_game_list == null || GameData.wheel_game_list.Count <= 0) {
			return false;
		}
		if(GameData.wheel_game_list.Count <= index || string.IsNullOrEmpty(GameData.wheel_game_list[index].data) || string.IsNullOrEmpty(GameData.wheel_game_list[index].time)) {
			return false;
		}
		return true;
	}

	//アタック回数がindexのデータを読み込む
	private void LoadGameData(int index) {
		// On failure the game is switched off, but settings from earlier parses stay.
		if(CheckData(index) == false) {
			LoadFailure(null);
			return;
		}
		// Empty fields keep their earlier values, so "800__30" sets only BallSpeed and
		// WheelPlusSpeed.
		string[] splitInfo1 = GameData.wheel_game_list[index].data.Split('_');
		if(splitInfo1 != null) {
			for(int i = 0, max = splitInfo1.Length; i < max; i++) {
				if(string.IsNullOrEmpty(splitInfo1[i])) {
					continue;
				}
				SetData(i, splitInfo1[i]);
			}
		}
		// The time string holds '_'-separated steps of "speed&time&plusSpeed", e.g.
		// "60&3&-1_90&2&-2". Steps with fewer than three fields, or with one that does not parse,
		// are dropped.
		string[] splitInfo2 = GameData.wheel_game_list[index].time.Split('_');
		string[] splitStep = null;
		bool flag = false;
		float speed = 0, time = 0, plusSpeed = 0;
		// Cleared first and the step index starts over. If nothing parses, Update skips the
		// rhythm logic entirely.
		wheelTimeList.Clear();
		wheelTimeIndex = 0;
		if(splitInfo2 != null) {
			for(int i = 0, max = splitInfo2.Length; i < max; i++) {
				if(string.IsNullOrEmpty(splitInfo2[i])) {
					continue;
				}
				splitStep = splitInfo2[i].Split('&');
				// Reset for each step, so one bad step does not block the steps after it.
				flag = true;
				if(splitStep != null && splitStep.Length >= 3 && !string.IsNullOrEmpty(splitStep[0]) && !string.IsNullOrEmpty(splitStep[1]) && !string.IsNullOrEmpty(splitStep[2])) {
					flag &= TryParseFloat(splitStep[0], out speed);
					flag &= TryParseFloat(splitStep[1], out time);
					flag &= TryParseFloat(splitStep[2], out plusSpeed);
					if(flag == true) {
						wheelTimeList.Add(new WheelTime(speed, time, plusSpeed));
					}
				}
			}
		}
	}
	
	//各変数に情報を格納する
	private bool SetData(int index, string data) {
		// An index past WheelPos casts to an undefined value that matches no case, so the
		// field is ignored.
		DataType dt = (DataType)index;
		// Returns false when the text does not parse. The int fields truncate, so "2.9" becomes 2.
		float datas = 0f;
		bool flag = false;
		flag = TryParseFloat(data, out datas);
		if(flag == false) {
			return false;
		}
		switch(dt) {
			case DataType.BallSpeed:
				PlayerSpeed = datas;
				break;
			case DataType.WheelSpeed:
				WheelMaxPower = datas;
				WheelMinPower = datas;
				break;
			case DataType.WheelPlusSpeed:
				WheelAddRotaionPower = datas;
				WheelAddRotaionPowerDefault = datas;
				break;
			case DataType.TargetNum:
				TargetNum = (int)datas;
				break;
			case DataType.BallNum:
				TargetPlayerNum = (int)datas;
				break;
			case DataType.StockSpeed:
				PlayerPosSpeed = datas;
				break;
			case DataType.SlowTimeScale:
				SlowTimeScale = datas;
				break;
			case DataType.SlowTime:
				SlowTime = datas;
				break;
			case DataType.TargetScale:
				BallScale = (int)datas;
				break;
			case DataType.BallScale:
				PlayerBallScale = (int)datas;
				break;
			case DataType.BallOffset:
				PlayerOffsetY = datas;
				break;
			case DataType.BallPos:
				PlayerPosY = new Vector3(0f, datas, 0f);
				break;
			case DataType.WheelPos:
				WheelPos = new Vector3(0f, datas, 0f);
				break;
		}
		return true;
	}

	private static bool TryParseInt(string str, out int value) {
		value = 0;
		if(!string.IsNullOrEmpty(str) && int.TryParse(str, out value)) {
			return true;
		}
		return false;
	}

	private static bool TryParseFloat(string str, out float value) {
		// value is 0 whenever false is returned.
		value = 0f;
		// The server writes a dot for the decimal separator, whatever the device's culture.
		if(!string.IsNullOrEmpty(str) && float.TryParse(str, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value)) {
			return true;
		}
		return false;
	}

	//リズムゲームの設定を格納するクラス
	public class WheelTime {
		/// <summary>
		/// speed is the step's minimum wheel power, time is its length in scaled seconds, and
		/// plusSpeed is the acceleration or one of the -1 and -2 codes.
		/// </summary>
		public float speed;
		public float time;
		public float plusSpeed;
		public WheelTime(float speed, float time, float plusSpeed) {
			this.speed = speed;
			this.time = time;
			this.plusSpeed = plusSpeed;
		}
	}

	public class WebData
	{
		/// <summary>
		/// Only data and time are read here.
		/// </summary>
		public int   id;
		public int   category;
		public int   state01;
		public int   state02;
		public int   state03;
		public string data;
		public string time;
	}
	public class WebDataList
	{
		public List<WebData> wheel_game_list = new List<WebData>();
	}
}

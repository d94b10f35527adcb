/*
 * Keeps the player's progress in one serializable Data object that Awake reads as JSON from
 * PlayerPrefs and Save writes back. The other methods change that object in memory only, so
 * nothing persists until Save runs. Stage stars sit in one list per mode and give the level, and
 * dress items are counted by type and number.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// プレイヤーのセーブデータ。Save で PlayerPrefs に残し、次の起動で読み戻す
/// </summary>
public class SaveData : MonoBehaviour
{
	private const string SaveKey = "SaveData";
	public const int CollectionMax = 32;	//コレクションの種類数

	public static SaveData instance;

	[System.Serializable]
	public class Data
	{
		public int coinNum;					//コイン
		public int diamondPoint;			//チーズ（有料ポイント）
		public int chancePoint;				//ライフ
		public int addChance;				//ライフ上限の追加分
		public int continuePoint;
		public int eventContinueTicket;
		public int hammerPoint;
		public int rainbowPoint;
		public int bombPoint;
		public int crossPoint;
		public int movePlus;
		public int shuffleNum;
		public float stageFreeTimer;
		public float strokeFreeTimer;
		public int level;
		public List<int> stageStars = new List<int>();
		public string resisteredId;			//登録ID（招待のシリアルコード）
		public int unityAdsHeartNum;		//動画を見た回数
		public int unityAdsDaily;			//1日に見た回数
		public List<int> collectionNumList = new List<int>(new int[CollectionMax]);
		public StageStarsData stageStarsData = new StageStarsData();
		public List<UserCat> userCatList = new List<UserCat>();	//もらったハムスターと家具
		public List<DressItem> dressList = new List<DressItem>();
	}

	[System.Serializable]
	public class StageStarsData
	{
		public List<int> difficult = new List<int>();
	}

	[System.Serializable]
	public class UserCat
	{
		public int category_type;	//ORMAccess.CategoryType
		public int item_id;
		public int scale;
	}

	[System.Serializable]
	public class DressItem
	{
		public int type;
		public int no;
		public int num;
	}

	public Data data;
	public List<int> mst_catList = new List<int>();	//ハムスターのマスタ（ID）
	public List<UserCat> tbl_user_catList = new List<UserCat>();

	public List<int> collectionNumList { get { return data.collectionNumList; } }
	public StageStarsData stageStarsData { get { return data.stageStarsData; } }

	void Awake()
	{
		instance = this;
		// With no saved entry the JSON is "{}", which sets no field.
		data = JsonUtility.FromJson<Data>(PlayerPrefs.GetString(SaveKey, "{}"));
		// Adds IDs 1 to BuyCatDataMax, e.g. 1, 2, 3 when it is 3.
		for (int i = 1; i <= BuyDiamondWindow.BuyCatDataMax; i++) {
			mst_catList.Add(i);
		}
		LoadUserCat();
	}

	public void Save()
	{
		PlayerPrefs.SetString(SaveKey, JsonUtility.ToJson(data));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 通常モードか難しいモードのステージごとの星
	/// </summary>
	public List<int> StageStars(bool normal)
	{
		return normal ? data.stageStars : data.stageStarsData.difficult;
	}

	/// <summary>
	/// world 0 は通常、1 は難しいモード。stage は1から
	/// </summary>
	public void StageSave(int world, int stage, int stars)
	{
		// Pads the list with zeros up to the stage, so StageSave(1, 3, 2) on an empty hard list
		// gives [0, 0, 2]. A stage of 0 or less is out of range and throws.
		var list = StageStars(world == 0);
		while (list.Count < stage) {
			list.Add(0);
		}
		list[stage - 1] = stars;
	}

	/// <summary>
	/// 星のあるステージの数からレベル（次に遊ぶステージ）を出す
	/// </summary>
	public void SetLevelFromStar(bool normal)
	{
		// Counts the starred stages, not the highest one, so stars [3, 0, 1] give level 3.
		data.level = StageStars(normal).FindAll(stars => stars > 0).Count + 1;
	}

	public void LoadUserCat()
	{
		// The result is a new list, but its UserCat objects are the same ones held in
		// data.userCatList.
		tbl_user_catList = data.userCatList.FindAll(cat => cat.category_type == (int)ORMAccess.CategoryType.Cat);
	}

	private DressItem FindDress(DressUp.Type type, int no)
	{
		return data.dressList.Find(dress => dress.type == (int)type && dress.no == no);
	}

	public void GetDressItem(DressUp.Type type, int no)
	{
		var item = FindDress(type, no);
		if (item == null) {
			// A first pickup creates the entry at 0, which the increment makes 1.
			item = new DressItem { type = (int)type, no = no };
			data.dressList.Add(item);
		}
		item.num++;
	}

	public int GetDress(DressUp.Type type, int no)
	{
		var item = FindDress(type, no);
		return item == null ? 0 : item.num;
	}
}

/*
 * Scene-wide manager, reached through the static instance set in Awake. It holds the atlases,
 * plays clips by SoundType and records gifts in the save data. The language check caches the
 * device language in static fields. Awake clears that cache, so each new manager reads the
 * language again on first use.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainManager : MonoBehaviour
{
	public static MainManager instance;

	public enum SoundType
	{
		BuyItem,
		Wheel,
	}

	[System.Serializable]
	public class CatAtlasList
	{
		public UIAtlas itemAtlas;
		public UIAtlas shopAtlas;
		public UISprite normalSprite;
		public List<UIAtlas> catAtlas = new List<UIAtlas>();	//ハムスターごとのアトラス

		public UIAtlas GetAtlas(int catId)
		{
			// Cat ids start at 1, so catId 1 reads index 0.
			return catAtlas[catId - 1];
		}
	}

	public CatAtlasList catAtlasList;
	public AudioSource audioSource;
	public AudioClip[] soundList;	//SoundType の順

	private static bool isJapanese;
	private static bool languageLoaded;

	void Awake()
	{
		instance = this;
		languageLoaded = false;
	}

	/// <summary>
	/// 端末の言語が日本語か。reload で端末の言語を読み直す
	/// </summary>
	public static bool Japanese(bool reload = false)
	{
		if (reload || !languageLoaded) {
			isJapanese = Application.systemLanguage == SystemLanguage.Japanese;
			languageLoaded = true;
		}
		return isJapanese;
	}

	public bool GetLanguageIsJapanese(bool reload)
	{
		return Japanese(reload);
	}

	public void PlaySound(SoundType type)
	{
		// soundList must follow SoundType order, because the enum value is the index.
		audioSource.PlayOneShot(soundList[(int)type]);
	}

	/// <summary>
	/// ハムスターか家具をプレイヤーにあげて保存する
	/// </summary>
	public void GetCatGift(ORMAccess.CategoryType categoryType, int itemId, int scale)
	{
		// Each gift is appended and then saved at once.
		SaveData.instance.data.userCatList.Add(new SaveData.UserCat { category_type = (int)categoryType, item_id = itemId, scale = scale });
		SaveData.instance.Save();
	}
}

/*
 * Start registers this object with loadManager and fades in. Load stores the level name and fades
 * out, and the level loads once FinishFadeOut is called. Awake sets the static instance for other
 * code.
 */
using UnityEngine;

/// <summary>
/// フェードアウトしてからレベルを読み込む。始まったシーンはフェードインする
/// </summary>
public class SceneManager2 : SceneManager
{
	public static SceneManager2 instance;

	public LoadManager loadManager;
	private string levelName;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		loadManager.scene = this;
		loadManager.StartFadeIn();
	}

	public void Load(string levelName)
	{
		Debug.Log("FadeOut");
		this.levelName = levelName;
		loadManager.StartFadeOut();
	}

	public override void FinishFadeIn()
	{
		Debug.Log("FadeIn " + Application.loadedLevelName);
	}

	// Load を通らないフェードアウトでは読み込まない
	public override void FinishFadeOut()
	{
		if (levelName == null) {
			return;
		}
		Debug.Log("LoadLevel " + levelName);
		Application.LoadLevel(levelName);
		levelName = null;
	}
}

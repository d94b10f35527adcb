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

	// LoadManager は毎フレーム呼ぶので、読み込みは1回だけ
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

using UnityEngine;

/// <summary>
/// LoadManager がフェードの終わりを知らせる先
/// </summary>
public class SceneManager : MonoBehaviour
{
	public virtual void FinishFadeIn()
	{
	}

	public virtual void FinishFadeOut()
	{
	}
}

using UnityEngine;

/// <summary>
/// ハムスターの着せ替え表示
/// </summary>
public class HamsterAnimation : MonoBehaviour
{
	public UISprite[] dressSprites;	//DressUp.Type の順

	/// <summary>
	/// no 番の着せ替えを出す。0 なら何も着けない
	/// </summary>
	public void ChangeDressItemNo(DressUp.Type type, int no)
	{
		var sprite = dressSprites[(int)type];
		sprite.spriteName = no > 0 ? "dress_" + type + "_" + no : string.Empty;
		sprite.gameObject.SetActive(no > 0);
	}
}

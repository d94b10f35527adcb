/*
 * Shows one furniture item. ChangeSprite stores itemNo and names the sprite from the category and
 * that number. When itemSprite is unset, Init falls back to the object's own UISprite, so it runs
 * before ChangeSprite.
 */
using UnityEngine;

/// <summary>
/// 家具。itemNo の画像を itemSprite に出す
/// </summary>
public class FurnitureManager : MonoBehaviour
{
	public BuyDiamondWindow.Category category = BuyDiamondWindow.Category.Wheel;
	public int itemNo = 1;
	public UISprite itemSprite;

	public void Init()
	{
		if (itemSprite == null) {
			itemSprite = GetComponent<UISprite>();
		}
	}

	public void ChangeSprite(int itemNo)
	{
		this.itemNo = itemNo;
		itemSprite.spriteName = BuyDiamondWindow.GetItemSpriteName(category, itemNo);
	}
}

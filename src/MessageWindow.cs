/*
 * Each frame, sets content active exactly when openFlag is set; text reads and writes the label's
 * text.
 */
using UnityEngine;

/// <summary>
/// openFlag が立っている間だけ中身を表示するウィンドウ
/// </summary>
public class MessageWindow : MonoBehaviour
{
	public bool openFlag;
	public GameObject content;
	public UILabel label;

	public string text { get { return label.text; } set { label.text = value; } }

	void Update()
	{
		if (content != null) {
			content.SetActive(openFlag);
		}
	}
}

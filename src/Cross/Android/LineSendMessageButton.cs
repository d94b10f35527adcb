/*
 * Opens the messaging app with message as escaped text. When the app resumes from the pause that
 * follows, it sends LineResult("sent") to its own object. The sending flag limits this to once per
 * click.
 */
using System;
using UnityEngine;

namespace Cross.Android
{
	/// <summary>
	/// LINEで招待メッセージを送るボタン。ゲームに戻った時に LineResult を自分のオブジェクトへ送る
	/// </summary>
	public class LineSendMessageButton : MonoBehaviour
	{
		public string message = PlayerSettingsValue.PRODUCT_NAME;
		bool sending;

		protected void OnClick()
		{
			sending = true;
			Application.OpenURL("line://msg/text/" + Uri.EscapeDataString(message));
		}

		void OnApplicationPause(bool pause)
		{
			if (pause || !sending) {
				return;
			}
			sending = false;
			gameObject.SendMessage("LineResult", "sent", SendMessageOptions.DontRequireReceiver);
		}
	}
}

/*
 * Posts the device id and the type, as a decimal string, to the server's send-message endpoint,
 * and reports the result to the given callbacks.
 */
using System;

namespace Cross
{
	public static class LineService
	{
		const string SendMessageUrl = "http://api.example:8080/HamsterLife2Web/rest/line/sendMessage";

		/// <summary>
		/// LINEで送ったことをサーバに記録する。返事はその端末と種類の送信回数
		/// </summary>
		public static void SendMessage(string deviceId, int type, Action<JsonOperation> success, Action<JsonOperation> failure, object userData)
		{
			new JsonOperation(SendMessageUrl, success, failure, userData, "device_id", deviceId, "type", type.ToString()).Start();
		}
	}
}

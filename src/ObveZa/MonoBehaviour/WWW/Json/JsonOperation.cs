/*
 * One form POST. Start hands the Post coroutine to JsonManager, which waits for the request and
 * keeps the response body. It calls success when the request reports no error and failure
 * otherwise. GetJson parses that kept body, so it has data only after a success or failure
 * callback.
 */
using System;
using System.Collections;
using UnityEngine;

namespace ObveZa.MonoBehaviour.WWW.Json
{
	/// <summary>
	/// 1回分のWeb通信。キーと値の組をフォームでPOSTし、返ってきたJSONを読む
	/// </summary>
	public class JsonOperation
	{
		public object userData;	//呼び出し側がそのまま受け取る値
		string url;
		string[] keyValues;
		string text;
		Action<JsonOperation> success;
		Action<JsonOperation> failure;

		public JsonOperation(string url, Action<JsonOperation> success, Action<JsonOperation> failure, object userData, params string[] keyValues)
		{
			this.url = url;
			this.success = success;
			this.failure = failure;
			this.userData = userData;
			this.keyValues = keyValues;
		}

		/// <summary>
		/// 通信開始。返事が来たら success、来なければ（通信エラー、エラーステータス） failure
		/// </summary>
		public void Start()
		{
			JsonManager.Run(Post());
		}

		IEnumerator Post()
		{
			var form = new WWWForm();
			// keyValues is read as key and value pairs, and an odd trailing key is skipped; for
			// example, three strings give one field.
			for (int i = 0; i + 1 < keyValues.Length; i += 2) {
				form.AddField(keyValues[i], keyValues[i + 1]);
			}
			var www = new UnityEngine.WWW(url, form);
			yield return www;
			text = www.text;
			// A null or empty error counts as success; failure runs for any error text.
			if (string.IsNullOrEmpty(www.error)) {
				if (success != null) {
					success(this);
				}
			} else if (failure != null) {
				failure(this);
			}
		}

		public T GetJson<T>()
		{
			return JsonUtility.FromJson<T>(text);
		}
	}
}

/*
 * Server calls for user registration, login and the daily visit. Each posts the hashed
 * Global.deviceId as a form field, and registration also stores the returned user id in the save
 * data.
 */
using System;
using ObveZa.MonoBehaviour.WWW.Json;

namespace Cross.WebService
{
	public static class Service
	{
		const string BaseUrl = "http://api.example:8080/HamsterLife2Web/rest/";

		/// <summary>
		/// この端末を登録する。失敗したら null を渡す
		/// </summary>
		public static void UserRegister(Action<User> callback)
		{
			JsonManager.Create(BaseUrl + "user/register", jo => {
				var user = jo.GetJson<User>();
				// 登録で返ったIDが招待のシリアルコード
				SaveData.instance.data.resisteredId = user.id;
				SaveData.instance.Save();
				Call(callback, user);
			}, jo => Call(callback, null), null, "device_id", Global.deviceId).Start();
		}

		public static void UserLogin(Action<User> callback)
		{
			JsonManager.Create(BaseUrl + "user/login", jo => Call(callback, jo.GetJson<User>()), jo => Call(callback, null), null, "device_id", Global.deviceId).Start();
		}

		/// <summary>
		/// 今日の来訪を送る
		/// </summary>
		public static void UpdateUserDailyHistory(Action<JsonOperation> success, Action<JsonOperation> failure, object userData)
		{
			new JsonOperation(BaseUrl + "history/insertUserDailyHistory", success, failure, userData,
				"device_id", Global.deviceId, "date", DateTime.Now.ToString("yyyy-MM-dd")).Start();
		}

		static void Call(Action<User> callback, User user)
		{
			if (callback != null) {
				callback(user);
			}
		}
	}
}

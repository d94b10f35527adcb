/*
 * Creates operations and runs their coroutines on a single runner object. The runner is made on
 * first use, and made again when Unity's null check reports it missing or destroyed.
 */
using System;
using System.Collections;

namespace ObveZa.MonoBehaviour.WWW.Json
{
	/// <summary>
	/// Web通信を作り、通信のコルーチンを回す
	/// </summary>
	public class JsonManager : UnityEngine.MonoBehaviour
	{
		static JsonManager runner;

		public static JsonOperation Create(string url, params string[] keyValues)
		{
			// With no callbacks, this operation's result is only reachable by keeping the returned
			// operation.
			return Create(url, null, null, null, keyValues);
		}

		/// <summary>
		/// userData は呼び出し側がそのまま受け取る値
		/// </summary>
		public static JsonOperation Create(string url, Action<JsonOperation> success, Action<JsonOperation> failure, object userData, params string[] keyValues)
		{
			return new JsonOperation(url, success, failure, userData, keyValues);
		}

		// 通信はシーンの中のこのオブジェクトで回す
		internal static void Run(IEnumerator routine)
		{
			if (!runner) {
				runner = new UnityEngine.GameObject("JsonManager").AddComponent<JsonManager>();
			}
			runner.StartCoroutine(routine);
		}
	}
}

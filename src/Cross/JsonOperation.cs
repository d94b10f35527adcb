/*
 * Subclass that lets callers receive this type. The wrappers cast the base operation back, and
 * they skip a null success or failure.
 */
using System;

namespace Cross
{
	/// <summary>
	/// ObveZa の JsonOperation をこの名前でも使う
	/// </summary>
	public class JsonOperation : ObveZa.MonoBehaviour.WWW.Json.JsonOperation
	{
		public JsonOperation(string url, Action<JsonOperation> success, Action<JsonOperation> failure, object userData, params string[] keyValues)
			: base(url, jo => { if (success != null) success((JsonOperation)jo); }, jo => { if (failure != null) failure((JsonOperation)jo); }, userData, keyValues)
		{
		}
	}
}

namespace Cross.WebService
{
	/// <summary>
	/// サーバに登録したユーザ。id はシリアルコード
	/// </summary>
	[System.Serializable]
	public class User
	{
		public string id;
		public string device_id;
	}
}

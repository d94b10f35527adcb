namespace Cross
{
	/// <summary>
	/// サーバが返す件数
	/// </summary>
	[System.Serializable]
	public class UtilityJsonObject
	{
		public int count;
	}
}

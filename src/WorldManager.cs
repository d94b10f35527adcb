/// <summary>
/// Holds a static mode, Normal at start, and sums the stars in a mode's SaveData list, so [3, 0, 2]
/// gives 5.
/// </summary>
public static class WorldManager
{
	public enum Mode
	{
		Normal,
		Difficult,
	}

	public static Mode worldMode = Mode.Normal;

	/// <summary>
	/// そのモードで取った星の数
	/// </summary>
	public static int getStageStarsNum(Mode mode)
	{
		var list = SaveData.instance.StageStars(mode == Mode.Normal);
		int num = 0;
		for (int i = 0; i < list.Count; i++) {
			num += list[i];
		}
		return num;
	}
}

public static class ORMAccess
{
	/// <summary>
	/// BuyDiamondWindow.Category の Cat から Swing までと同じ順
	/// </summary>
	public enum CategoryType
	{
		Cat = 1,
		Bed,
		Bowl,
		Pool,
		Ground,
		Toy,
		Food,
		BackGround,
		Fence,
		Hurdle,
		Decoration,
		Wheel,
		Slide,
		Swing,
	}
}

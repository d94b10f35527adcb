/// <summary>
/// Dress slots, whose values index HamsterAnimation.dressSprites; Max counts the three slots.
/// </summary>
public static class DressUp
{
	public enum Type
	{
		head = 0,
		clothes = 1,
		face = 2,
		Max,
	}
}

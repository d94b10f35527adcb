/*
 * Attaches a display label to an enum field, readable through Label.
 */
using System;

namespace Cross
{
	/// <summary>
	/// 列挙値の表示名
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class EnumLabelAttribute : Attribute
	{
		public string Label { get; private set; }

		public EnumLabelAttribute(string label)
		{
			Label = label;
		}
	}
}

/*
 * Extension helpers: ThrowIf returns a value unless a predicate matches it, and ToLabel uses it to
 * read an enum member's EnumLabelAttribute text.
 */
using System;
using System.Linq;

namespace Cross
{
	public static class Ext
	{
		public static T ThrowIf<T>(this T value, Func<T, bool> predicate, Exception exception)
		{
			if (predicate(value))
				throw exception;
			return value;
		}

		/// <summary>
		/// FirstOrDefault yields null when the member has no EnumLabelAttribute, so ToLabel throws
		/// ArgumentException instead of reading Label.
		/// </summary>
		static Func<EnumLabelAttribute, bool> isMissing = a => a == null;
		public static string ToLabel(this Enum value)
		{
			return ((EnumLabelAttribute)value.GetType()
				.GetField(value.ToString())
					.GetCustomAttributes(typeof(EnumLabelAttribute), false)
					.Cast<EnumLabelAttribute>().FirstOrDefault())
					.ThrowIf(isMissing, new ArgumentException("属性が設定されていません。")).Label;
		}

	}
}

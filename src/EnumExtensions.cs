/*
 * Parses an enum member name into T; Enum.Parse here is case-sensitive and throws for unknown
 * names or a non-enum T.
 */
using System;

public static class EnumExtensions
{
	public static T ToEnum<T>(this string enumString)
	{
		return (T) Enum.Parse(typeof (T), enumString);
	}
}

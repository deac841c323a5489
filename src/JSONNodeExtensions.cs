/*
 * Converts each element of a JSON array to enum T by name, keeping order; one unknown name throws
 * and no list is returned.
 */
using System.Collections.Generic;
using LitJson;

public static class JSONNodeExtensions
{
	public static List<T> ParseToEnumList<T>(this JsonData data)
	{
		var parsedList = new List<T>();

		foreach (var node in data)
		{
			parsedList.Add((T)System.Enum.Parse(typeof(T), node.ToString()));
		}

		return parsedList;
	}
}

/*
 * Loads a CSV TextAsset from Resources and turns each non-empty line after the header into a
 * dictionary from column name to value. A value becomes an int if it parses as one, otherwise a
 * float, otherwise it stays a string. Dic_Read keys the rows by their first value, and Read3
 * groups rows that share a first value. Splitting is on every comma, with no quoting.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class CSVReader
{
	#region Public Function
	public static List<Dictionary<string, object>> Read(string tFile)
	{
		List<Dictionary<string, object>> tList = new List<Dictionary<string, object>>();
		TextAsset tData = Resources.Load<TextAsset>(tFile);
		// Dropping carriage returns lets files with CRLF line ends split the same as LF ones.
		string[] tLines = tData.text.Replace("\r", "").Split('\n');
		string[] tHeader = tLines[0].Split(',');

		for (int i = 1; i < tLines.Length; i++)
		{
			if (tLines[i].Length == 0)
			{
				continue;
			}
			string[] tValues = tLines[i].Split(',');
			Dictionary<string, object> tEntry = new Dictionary<string, object>();
			// A short row simply lacks its last keys, and values past the header's length are
			// dropped.
			for (int j = 0; j < tHeader.Length && j < tValues.Length; j++)
			{
				tEntry[tHeader[j]] = Parse(tValues[j]);
			}
			tList.Add(tEntry);
		}
		return tList;
	}

	public static Dictionary<int, Dictionary<string, object>> Dic_Read(string tFile)
	{
		Dictionary<int, Dictionary<string, object>> tDic = new Dictionary<int, Dictionary<string, object>>();
		foreach (Dictionary<string, object> tEntry in Read(tFile))
		{
			// Rows with the same key overwrite each other, so the last one wins.
			tDic[FirstInt(tEntry)] = tEntry;
		}
		return tDic;
	}

	public static Dictionary<int, List<Dictionary<string, object>>> Read3(List<Dictionary<string, object>> tData)
	{
		Dictionary<int, List<Dictionary<string, object>>> tDic = new Dictionary<int, List<Dictionary<string, object>>>();
		foreach (Dictionary<string, object> tEntry in tData)
		{
			int tKey = FirstInt(tEntry);
			if (!tDic.ContainsKey(tKey))
			{
				tDic[tKey] = new List<Dictionary<string, object>>();
			}
			tDic[tKey].Add(tEntry);
		}
		return tDic;
	}
	#endregion Public Function

	static int FirstInt(Dictionary<string, object> tEntry)
	{
		// Casts the first value the entry enumerates; a float or string there throws
		// InvalidCastException.
		foreach (object tValue in tEntry.Values)
		{
			return (int)tValue;
		}
		return 0;
	}

	static object Parse(string tValue)
	{
		int tInt;
		float tFloat;
		// "12" becomes the int 12, "1.5" the float 1.5, and "abc" stays a string; both parses use
		// invariant culture.
		if (int.TryParse(tValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out tInt))
		{
			return tInt;
		}
		if (float.TryParse(tValue, NumberStyles.Float, CultureInfo.InvariantCulture, out tFloat))
		{
			return tFloat;
		}
		return tValue;
	}
}

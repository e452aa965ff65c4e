using System.Collections.Generic;
using UnityEngine;

public static class DataSaveManager
{
	/// <summary>
	/// Each entry is written as "uid|x|y", with positions rounded to one decimal, so x 3.14 is
	/// saved as "3.1".
	/// </summary>
	public static void SaveItems(ItemData[] items)
	{
		for (int i = 0; i < items.Length; i++)
		{
			string text = string.Empty;
			text = text + items[i].itemUID + "|";
			text = text + items[i].position.x.ToString("F1") + "|" + items[i].position.y.ToString("F1");
			PlayerPrefs.SetString("item_" + i, text);
		}
		// A "null" entry marks the end of the list, so leftover keys from a longer earlier save
		// are not read back.
		PlayerPrefs.SetString("item_" + items.Length, "null");
		PlayerPrefs.Save();
	}
	public static ItemData[] LoadItems()
	{
		List<ItemData> list = new List<ItemData>();
		// Reading stops at the first missing or "null" key, so an empty list returns an empty
		// array.
		for (int i = 0; PlayerPrefs.GetString("item_" + i, "null") != "null"; i++)
		{
			string @string = PlayerPrefs.GetString("item_" + i);
			string[] array = @string.Split('|');
			ItemData item = new ItemData
			{
				itemUID = ushort.Parse(array[0]),
				position = new Vector2(float.Parse(array[1]), float.Parse(array[2]))
			};
			list.Add(item);
		}
		return list.ToArray();
	}
	public static void SaveFishes(ushort[] items)
	{
		for (int i = 0; i < items.Length; i++)
		{
			string value = string.Empty;
			value += items[i].ToString();
			PlayerPrefs.SetString("fish_" + i, value);
		}
		PlayerPrefs.SetString("fish_" + items.Length, "null");
		PlayerPrefs.Save();
	}
	public static ushort[] LoadFishes()
	{
		List<ushort> list = new List<ushort>();
		// Uses the same "null" end marker as SaveFishes.
		for (int i = 0; PlayerPrefs.GetString("fish_" + i, "null") != "null"; i++)
		{
			string @string = PlayerPrefs.GetString("fish_" + i);
			list.Add((ushort)int.Parse(@string));
		}
		return list.ToArray();
	}
}

/*
 * Stores items and fish in PlayerPrefs under numbered keys, with the string "null" written after
 * the last entry so loading knows where to stop.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DataSaveManager
{
	public static void SaveItems(ItemData[] items)
	{
		for (int i = 0; i < items.Length; i++)
		{
			// Each entry is "uid|x|y" with coordinates rounded to one decimal, for example UID 3
			// at (1.26, -2) becomes "3|1.3|-2.0".
			string text = items[i].itemUID + "|" + items[i].position.x.ToString("F1") + "|" + items[i].position.y.ToString("F1");
			PlayerPrefs.SetString("item_" + i, text);
		}
		// Two items write item_0, item_1 and then item_2 = "null"; any keys past the marker remain
		// but are never read.
		PlayerPrefs.SetString("item_" + items.Length, "null");
		PlayerPrefs.Save();
	}
	public static ItemData[] LoadItems()
	{
		List<ItemData> list = new List<ItemData>();
		for (int i = 0; PlayerPrefs.GetString("item_" + i, "null") != "null"; i++)
		{
			string[] fields = PlayerPrefs.GetString("item_" + i).Split('|');
			ItemData item = new ItemData
			{
				itemUID = ushort.Parse(fields[0]),
				position = new Vector2(float.Parse(fields[1]), float.Parse(fields[2]))
			};
			list.Add(item);
		}
		return list.ToArray();
	}
	public static void SaveFishes(ushort[] items)
	{
		for (int i = 0; i < items.Length; i++)
		{
			PlayerPrefs.SetString("fish_" + i, items[i].ToString());
		}
		PlayerPrefs.SetString("fish_" + items.Length, "null");
		PlayerPrefs.Save();
	}
	public static ushort[] LoadFishes()
	{
		List<ushort> list = new List<ushort>();
		// Reads fish_0, fish_1 and so on until a key is missing or holds "null".
		for (int i = 0; PlayerPrefs.GetString("fish_" + i, "null") != "null"; i++)
		{
			list.Add((ushort)int.Parse(PlayerPrefs.GetString("fish_" + i)));
		}
		return list.ToArray();
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This script will pick a random item from the complete list of items available in the database and equip it.
/// Can be used for a dungeon loot example.
/// </summary>

public class EquipRandomItem : MonoBehaviour
{
	/// <summary>
	/// InvEquipment that will be the subject of equipping the item.
	/// </summary>

	public InvEquipment equipment;

	/// <summary>
	/// Equip a random item from the database every time the button is clicked.
	/// </summary>

	void OnClick ()
	{
		if (equipment == null) return;
		// Only the first database is searched; an empty database list would throw here.
		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		var maxQualityValue = 12;
		var i = Random.Range(0, items.Count);
		var bi = items[i];
		// The list index is passed as the item ID, which matches the database ID only if entries
		// are stored by index.
		var item = new InvGameItem(i, bi);
		// Quality ranges from 0 to 11, as the integer upper bound is exclusive.
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQualityValue);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(item);
	}
}

/*
 * Equips a configured list of items on start-up. Each ID is looked up in InvDatabase and wrapped
 * in a new InvGameItem with a random quality and level. The item is then equipped on this object's
 * InvEquipment, which is added if it is missing. Finally the script removes itself.
 */
using UnityEngine;

/// <summary>
/// Demo script able to auto-equip items by their Resource IDs.
/// </summary>

public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			var equip = GetComponent<InvEquipment>();
			if (equip == null) equip = gameObject.AddComponent<InvEquipment>();

			var maxQualityValue = 12;
			
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				var itemID = itemIDs[i];
				var baseItem = InvDatabase.FindByID(itemID);

				if (baseItem != null)
				{
					var item = new InvGameItem(itemID, baseItem);
					// The integer Random.Range excludes its upper bound, so quality is drawn from
					// 0 to 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQualityValue);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					equip.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemID);
			}
		}

		// This runs even when the list is empty, and it removes only this script component.
		Destroy(this);
	}
}

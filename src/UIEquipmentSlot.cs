using UnityEngine;

/// <summary>
/// Item slot is what holds items in the UI. It handles the dragging and the drop as well as it notifies
/// the parent panel in case something gets dropped into it.
/// </summary>

public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Without equipment there is no item, and Replace hands the item back unchanged.
	/// </summary>
	override protected InvGameItem observedItem { get { return equipment != null ? equipment.GetItem(slot) : null; } }
	override protected InvGameItem Replace (InvGameItem item)
	{
		return equipment != null ? equipment.Replace(slot, item) : item;
	}
}

// The NGUI inventory example's storage slot: a slot of a UIItemStorage.
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	override protected InvGameItem observedItem { get { return storage != null ? storage.GetItem(slot) : null; } }

	override protected InvGameItem Replace (InvGameItem item) { return storage != null ? storage.Replace(slot, item) : item; }
}

// Stand-in for NGUI's inventory example: item kinds in databases, items made from them, equipment slots, and the UI slots that show them.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Head, Hands, Feet, Trinket }

	public int id;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvGameItem
{
	/// <summary>
	/// Twelve grades, worst first.
	/// </summary>
	public enum Quality { Broken, Poor, Worn, Plain, Sturdy, Fine, Polished, Superior, Rare, Epic, Legendary, Mythic }

	public int itemID;
	public InvBaseItem baseItem;
	public Quality quality = Quality.Plain;
	public int itemLevel = 1;

	public InvGameItem (int id, InvBaseItem bi)
	{
		itemID = id;
		baseItem = bi;
	}
}

/// <summary>
/// A list of item kinds; every enabled database is searched by FindByID.
/// </summary>
public class InvDatabase : MonoBehaviour
{
	static public List<InvDatabase> list = new List<InvDatabase>();

	public List<InvBaseItem> items = new List<InvBaseItem>();

	static InvDatabase () { Engine.OnReset += list.Clear; }

	void OnEnable () { list.Add(this); }
	void OnDisable () { list.Remove(this); }

	static public InvBaseItem FindByID (int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item != null && item.id == id) return item;
		return null;
	}
}

/// <summary>
/// The items a character wears, one a slot.
/// </summary>
public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	/// <summary>
	/// Puts the item in its slot and returns the one it replaced; an item without a slot is handed back.
	/// </summary>
	public InvGameItem Equip (InvGameItem item)
	{
		if (item == null || item.baseItem == null || item.baseItem.slot == InvBaseItem.Slot.None) return item;
		return Replace(item.baseItem.slot, item);
	}

	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		InvGameItem prev = mItems[(int)slot];
		mItems[(int)slot] = item;
		return prev;
	}

	public InvGameItem GetItem (InvBaseItem.Slot slot) { return mItems[(int)slot]; }
}

/// <summary>
/// A UI slot showing an item: a click picks its item up, and a click on a slot with an item in hand puts it down there, taking up what was in it.
/// </summary>
public abstract class UIItemSlot : MonoBehaviour
{
	static InvGameItem mDraggedItem;

	static UIItemSlot () { Engine.OnReset += () => mDraggedItem = null; }

	abstract protected InvGameItem observedItem { get; }
	abstract protected InvGameItem Replace (InvGameItem item);

	void OnClick ()
	{
		if (mDraggedItem != null) mDraggedItem = Replace(mDraggedItem);
		else if (observedItem != null) mDraggedItem = Replace(null);
	}
}

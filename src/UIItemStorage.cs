using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Basic item storage represents a slot-less grid of items.
/// </summary>

public class UIItemStorage : MonoBehaviour
{
	/// <summary>
	/// Template used to create new item boxes.
	/// </summary>

	public GameObject template;

	/// <summary>
	/// Background widget that determines the size of the container.
	/// </summary>

	public UIWidget background;

	public int maxItemCount = 8;
	public int maxRows = 4;
	public int maxColumns = 4;

	public int spacing = 128;
	public int padding = 10;

	List<InvGameItem> mItems = new List<InvGameItem>();

	/// <summary>
	/// List of items contained within the storage.
	/// </summary>

	public List<InvGameItem> items { get { while (mItems.Count < maxItemCount) mItems.Add(null); return mItems; } }

	/// <summary>
	/// Convenience function that returns the item at the specified index.
	/// </summary>

	public InvGameItem GetItem (int index)
	{
		return (index < items.Count) ? mItems[index] : null;
	}

	/// <summary>
	/// Convenience function that sets the item at the specified index.
	/// Returns the item that was previously at the specified index.
	/// </summary>

	public InvGameItem Replace (int index, InvGameItem item)
	{
		// An index at or past capacity stores nothing, and the given item comes back.
		if (index < maxItemCount)
		{
			InvGameItem prev = items[index];
			mItems[index] = item;
			return prev;
		}
		return item;
	}

	/// <summary>
	/// Auto-generate the controls.
	/// </summary>

	void Start ()
	{
		if (template != null)
		{
			int index = 0;

			Bounds b = new Bounds();

			// Fills row by row and stops after maxItemCount slots, so 8 items on a 4×4 grid build
			// two rows.
			for (int y = 0; y < maxRows; ++y)
			{
				for (int x = 0; x < maxColumns; ++x)
				{
					GameObject go = NGUITools.AddChild(gameObject, template);
					Transform t = go.transform;
					// Slot centres sit half a spacing in. With padding 10 and spacing 128, slot
					// (1,0) is at (202,-74).
					t.localPosition = new Vector3(padding + (x + 0.5f) * spacing, -padding - (y + 0.5f) * spacing, 0f);

					UIStorageSlot slot = go.GetComponent<UIStorageSlot>();
					if (slot != null) { slot.storage = this; slot.slot = index; }
					// The bounds start at the origin and grow to each slot's far corner plus
					// double padding. Two rows of four give a size of 532×276.
					b.Encapsulate(new Vector3((padding * 2) + (x + 1) * spacing, -(padding * 2) - (y + 1) * spacing, 0f));
					if (++index >= maxItemCount)
					{
						if (background != null) background.transform.localScale = b.size;
						return;
					}
				}
			}

			if (background != null)
				background.transform.localScale = b.size;
		}
	}
}

// Stand-in for NGUI's UIGrid: lays the active children out in cells, in child order.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public delegate void OnReposition ();

	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>
	/// Cells on a line before the next line starts; 0 keeps them all on one line.
	/// </summary>
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	// Kept; the stand-in has no panel bounds to keep the children within.
	public bool keepWithinPanel;
	public OnReposition onReposition;

	void Start () { Reposition(); }

	/// <summary>
	/// Places the active children cell by cell: along x then down (Horizontal), or down then along x (Vertical).
	/// </summary>
	public void Reposition ()
	{
		int x = 0;
		int y = 0;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			float z = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, z) :
				new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
		if (onReposition != null) onReposition();
	}
}

/*
 * Moves this object through added waypoints in order. AddPoint fills a fixed 20-slot array, and
 * Update eases toward the current point while Global.isRandomPointGoing is set.
 */
using UnityEngine;

public class AI : MonoBehaviour
{
	/// <summary>
	/// Count of added points and the next free slot; it must stay below 20.
	/// </summary>
	private int pointIndex;

	private Vector3[] points = new Vector3[20];

	private int beginIndex;

	public void AddPoint(Vector3 v)
	{
		this.points[this.pointIndex].x = v.x;
		this.points[this.pointIndex].y = v.y;
		this.points[this.pointIndex].z = v.z;
		Debuger.Log(string.Concat(new object[]
		{
			"add pint",
			this.points[this.pointIndex],
			"index=",
			this.pointIndex
		}));
		this.pointIndex++;
	}

	private void Update()
	{
		// With no points added this is 0 > -1, so nothing moves.
		if (this.beginIndex > this.pointIndex - 1)
		{
			return;
		}
		if (Global.isRandomPointGoing)
		{
			// A factor of deltaTime*2 (about 0.033 at 60 fps) covers a share of the remaining gap,
			// so the 0.5 threshold is what advances it.
			base.transform.position = Vector3.Lerp(base.transform.position, this.points[this.beginIndex], Time.deltaTime * 2f);
			if (Vector3.Distance(base.transform.position, this.points[this.beginIndex]) < 0.5)
			{
				this.beginIndex++;
			}
			else
			{
				Debuger.Log(string.Concat(new object[]
				{
					"targetPoint",
					this.points[this.beginIndex],
					"runedIndex",
					this.beginIndex
				}));
			}
		}
	}
}

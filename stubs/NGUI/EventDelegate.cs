// Stand-in for NGUI's EventDelegate: a callback, or a method named on a script, kept in lists that widgets and tweens run.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback ();

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCallback;

	/// <summary>
	/// A one-shot delegate is taken off its list when it runs.
	/// </summary>
	public bool oneShot;

	public EventDelegate (Callback call) { mCallback = call; }

	public EventDelegate (MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	/// <summary>
	/// Runs the callback, or the named method without arguments whatever its access. A destroyed target is skipped.
	/// </summary>
	public bool Execute ()
	{
		if (mCallback != null)
		{
			if (mCallback.Target is Object owner && owner == null) return false;
			mCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		MethodInfo method = mTarget.GetType().GetMethod(mMethodName,
			BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
		if (method == null) return false;
		method.Invoke(mTarget, null);
		return true;
	}

	public override bool Equals (object obj)
	{
		EventDelegate other = obj as EventDelegate;
		if (other == null) return false;
		if (mCallback != null) return mCallback.Equals(other.mCallback);
		return other.mCallback == null && ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
	}

	public override int GetHashCode () { return mCallback != null ? mCallback.GetHashCode() : (mMethodName ?? "").GetHashCode(); }

	/// <summary>
	/// Runs every delegate of the list. Delegates that a callback takes off the list meanwhile are not run, and the ones it adds wait for the next time.
	/// </summary>
	public static void Execute (List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
		{
			if (!list.Contains(del)) continue;
			if (del.oneShot) list.Remove(del);
			del.Execute();
		}
	}

	public static EventDelegate Add (List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	/// <summary>
	/// Adds the callback unless the list holds it already.
	/// </summary>
	public static EventDelegate Add (List<EventDelegate> list, Callback callback, bool oneShot)
	{
		EventDelegate del = new EventDelegate(callback);
		int index = list.IndexOf(del);
		if (index >= 0) return list[index];
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}
}

// Stand-in for NGUI's UITweener: a tween that runs over frames from its start value to its end value and then runs its onFinished list.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	/// <summary>
	/// Runs on real time, so a paused game (timeScale 0) still tweens.
	/// </summary>
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	/// <summary>
	/// Run when a Once tween reaches its end.
	/// </summary>
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mStartTime;
	float mFactor;
	float mDirection = 1f;

	/// <summary>
	/// How far the tween is, 0 at from and 1 at to.
	/// </summary>
	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

	void Update ()
	{
		float time = ignoreTimeScale ? RealTime.time : Time.time;
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;

		mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
		if (style == Style.Loop)
		{
			mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -1f; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1f; }
		}
		bool finished = style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f);
		mFactor = Mathf.Clamp01(mFactor);
		Sample(mFactor, finished);

		if (finished)
		{
			// Disabled first, so that a callback may play the tween again.
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	// A tween enabled again waits out its delay again.
	void OnDisable () { mStarted = false; }

	public void PlayForward () { Play(true); }
	public void PlayReverse () { Play(false); }

	/// <summary>
	/// Runs the tween from where it is towards to (forward) or from (reverse), from the next frame on.
	/// </summary>
	public void Play (bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>
	/// Puts the tween back at the start of its current direction, and applies that value.
	/// </summary>
	public void ResetToBeginning ()
	{
		mStarted = false;
		mFactor = mDirection > 0f ? 0f : 1f;
		Sample(mFactor, false);
	}

	public void Sample (float factor, bool isFinished) { OnUpdate(Mathf.Clamp01(factor), isFinished); }

	/// <summary>
	/// Applies the value at the factor to the target.
	/// </summary>
	protected abstract void OnUpdate (float factor, bool isFinished);
}

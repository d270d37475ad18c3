// Stands in for NGUI's UITweener: plays a 0..1 factor over duration in real time, forward or reverse, once.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mDirection = 1f;
	float mFactor = 0f;

	/// <summary>
	/// Plays once, by real time; NGUI's Loop and PingPong styles, start delay and animation curve
	/// are absent here.
	/// </summary>
	void Update()
	{
		mFactor += (duration > 0f ? mDirection / duration : mDirection * 1000f) * RealTime.deltaTime;
		if (duration == 0f || mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	public void Sample(float factor, bool isFinished = false)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
		Update();
	}

	public void ResetToBeginning()
	{
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}

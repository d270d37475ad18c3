using UnityEngine;

// Plays the character's and the horse's animations: a clip is a name and a
// length, and "finished" / "reached" are answered from the time it has played.
public class AnimationCtrl
{
	private string currentClip = string.Empty;
	private float clipLength = 1f;
	private float startTime = 0f;

	public void PlayAnimation(int layer, float fadeLength, AnimationType type, int startFrame, bool loop)
	{
		// The length is always one second here.
		Play(type.ToString(), 1f);
	}

	public void PlayAnimation(float speed, AnimationType type, bool loop)
	{
		// A speed of 2 gives a 0.5 s clip; a speed of 0 gives an infinite length, so the clip
		// never finishes.
		Play(type.ToString(), 1f / speed);
	}

	public void Play(string clip, float length)
	{
		currentClip = clip;
		clipLength = length;
		startTime = Time.time;
	}

	public string GetCurrentClip()
	{
		return currentClip;
	}

	// The clip has played the given part of its length, or another clip plays
	public bool IsFinished(string clip, float part)
	{
		// A different current clip counts as finished, so a wait on a clip that was replaced never
		// blocks.
		return currentClip != clip || Time.time - startTime >= clipLength * part;
	}

	public bool IsPlaying(string clip)
	{
		return !IsFinished(clip, 1f);
	}
}

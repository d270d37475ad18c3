/*
 * Gives callers one shared sound object, created on the first GetInstance call; PlaySound and
 * ClearMusic only write the AudioName (and, when playing, the volume) to the Unity log.
 */
using UnityEngine;

// Sound device: logs what plays.
public class AudioController
{
	private static AudioController instance;

	public static AudioController GetInstance()
	{
		if (instance == null)
			instance = new AudioController();
		return instance;
	}

	public void PlaySound(AudioName name, float volume = 1f)
	{
		Debug.Log("+++ Audio play: " + name + " volume " + volume);
	}

	public void ClearMusic(AudioName name)
	{
		Debug.Log("+++ Audio stop: " + name);
	}
}

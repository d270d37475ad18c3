using System.Collections.Generic;
using UnityEngine;

// Sound device: keeps what plays and logs it.
public class AudioController
{
	private static AudioController instance;

	public static AudioController GetInstance()
	{
		if (instance == null)
			instance = new AudioController();
		return instance;
	}

	public List<AudioName> playedSounds = new List<AudioName>();
	public List<AudioName> playingMusic = new List<AudioName>();

	public void PlaySound(AudioName name, float volume = 1f)
	{
		playedSounds.Add(name);
		if ((name == AudioName.music_main || name == AudioName.env) && !playingMusic.Contains(name))
			playingMusic.Add(name);
		Debug.Log("+++ Audio play: " + name + " volume " + volume);
	}

	public void ClearMusic(AudioName name)
	{
		playingMusic.Remove(name);
		Debug.Log("+++ Audio stop: " + name);
	}
}

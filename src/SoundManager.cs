using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the music and the sound effects from Resources/Music and Resources/Sound. Sound effects
/// are silent while the SFX option is off; the music is muted through its volume (0.6 on, 0 off).
/// </summary>
public class SoundManager
{
	static AudioSource musicSource;
	static AudioSource sfxSource;
	static Dictionary<string, AudioClip> arrayClip = new Dictionary<string, AudioClip>();
	// Pitch variation is only for the ear, so it does not draw on the game's random numbers.
	static System.Random randomPitch = new System.Random();

	public static void playMusic(string name)
	{
		CheckSource();
		musicSource.clip = GetClip("Music/" + name);
		musicSource.loop = true;
		musicSource.volume = IsMusicOn() ? 0.6f : 0f;
		musicSource.Play();
	}

	public static void setMusicVolume(float volume)
	{
		CheckSource();
		musicSource.volume = volume;
	}

	public static void playAudio(string name)
	{
		playAudio(name, 1f, 1f, 1f);
	}

	/// <summary>
	/// Plays at the given volume with a pitch picked between minPitch and maxPitch.
	/// </summary>
	public static void playAudio(string name, float volume, float minPitch, float maxPitch)
	{
		if (!IsSFXOn())
		{
			return;
		}
		CheckSource();
		sfxSource.pitch = minPitch + (float)randomPitch.NextDouble() * (maxPitch - minPitch);
		sfxSource.PlayOneShot(GetClip("Sound/" + name), volume);
	}

	/// <summary>
	/// The sources sit on an object of their own, made again if a scene change destroyed it.
	/// </summary>
	static void CheckSource()
	{
		if (musicSource == null || sfxSource == null)
		{
			GameObject obj = new GameObject("SoundManager");
			musicSource = obj.AddComponent<AudioSource>();
			sfxSource = obj.AddComponent<AudioSource>();
		}
	}

	static AudioClip GetClip(string path)
	{
		AudioClip clip;
		if (!arrayClip.TryGetValue(path, out clip) || clip == null)
		{
			clip = Resources.Load<AudioClip>(path);
			arrayClip[path] = clip;
		}
		return clip;
	}

	static bool IsMusicOn()
	{
		PlayerDatabase pdb = GetPlayerDatabase();
		return pdb == null || pdb.optionMusic;
	}

	static bool IsSFXOn()
	{
		PlayerDatabase pdb = GetPlayerDatabase();
		return pdb == null || pdb.optionSFX;
	}

	static PlayerDatabase GetPlayerDatabase()
	{
		if (BossManager.sharedBossManager == null)
		{
			return null;
		}
		return BossManager.sharedBossManager.playerDatabase;
	}
}

using UnityEngine;

/// <summary>
/// Plays the music and the sound effects from Resources/Music and Resources/Sound. Sound effects
/// are silent while the SFX option is off; the music is muted through its volume (0.6 on, 0 off).
/// </summary>
public class SoundManager
{
	static AudioSource musicSource;
	static AudioSource sfxSource;
	// Pitch variation is only for the ear, so it does not draw on the game's random numbers.
	static System.Random randomPitch = new System.Random();

	public static void playMusic(string name)
	{
		CheckSource();
		musicSource.clip = Resources.Load<AudioClip>("Music/" + name);
		musicSource.loop = true;
		musicSource.volume = BossManager.sharedBossManager.playerDatabase.optionMusic ? 0.6f : 0f;
		musicSource.Play();
	}

	public static void setMusicVolume(float volume)
	{
		CheckSource();
		musicSource.volume = volume;
	}

	/// <summary>
	/// Plays at the given volume with a pitch picked between minPitch and maxPitch.
	/// </summary>
	public static void playAudio(string name, float volume = 1f, float minPitch = 1f, float maxPitch = 1f)
	{
		if (!BossManager.sharedBossManager.playerDatabase.optionSFX)
		{
			return;
		}
		CheckSource();
		sfxSource.pitch = minPitch + (float)randomPitch.NextDouble() * (maxPitch - minPitch);
		sfxSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + name), volume);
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
}

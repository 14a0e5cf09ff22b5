using UnityEngine;

/// <summary>
/// Holds the save across scene loads: loads it on the first Awake, or starts a new game, and
/// writes it on SaveGame.
/// </summary>
public class BossManager : MonoBehaviour {

	public static BossManager sharedBossManager;
	public PlayerDatabase playerDatabase;
	/// <summary>
	/// SaveGame(n) writes the file fileName + n; the game loads slot 0.
	/// </summary>
	private string fileName = "savegame";

	void Awake()
	{
		if(sharedBossManager!=null && sharedBossManager!=this)
		{
			Destroy(gameObject);
		}
		else
		{
			sharedBossManager = this;
			DontDestroyOnLoad(gameObject);
			playerDatabase = SaveLoad.LoadGame(fileName + 0) as PlayerDatabase;
			if(playerDatabase == null)
			{
				playerDatabase = new PlayerDatabase();
			}
		}
	}

	/// <summary>
	/// Stamps the time, so offline income counts from this save, and writes the save; also to
	/// the cloud while the Online Save option is on.
	/// </summary>
	public void SaveGame(int what)
	{
		playerDatabase.last_played_time = Misc.GetCurrentMinutes();
		SaveLoad.SaveGame(playerDatabase, fileName + what);
		if(playerDatabase.optionSaveOnline)
		{
			CloudSaveManager.Instance.SaveToCloud(playerDatabase);
		}
	}
}

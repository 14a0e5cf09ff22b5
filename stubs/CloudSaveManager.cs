// Stand-in for cloud save (Google Play Games saved games), which can't be had here. The save is
// kept in the folder "cloud" under the save folder (Application.persistentDataPath), written with
// BinaryFormatter as SaveLoad writes the local save.
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class CloudSaveManager
{
	static CloudSaveManager instance;

	public static CloudSaveManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CloudSaveManager();
			}
			return instance;
		}
	}

	string getCloudFolder()
	{
		return Application.persistentDataPath + "/cloud";
	}

	public void SaveToCloud(PlayerDatabase pdb)
	{
		Directory.CreateDirectory(getCloudFolder());
		BinaryFormatter bf = new BinaryFormatter();
		using (FileStream file = File.Create(getCloudFolder() + "/save.banana"))
		{
			bf.Serialize(file, pdb);
		}
		Debug.Log("Saved to cloud: " + getCloudFolder());
	}
}

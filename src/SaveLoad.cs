/*
 * Writes any serializable object to a binary file under the persistent data path and reads it
 * back; both methods build the same path, so data saved under a name loads with that name.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
[System.Serializable]
public static class SaveLoad  {
	public static void SaveGame(object what, string fileName)
	{
		BinaryFormatter bf = new BinaryFormatter();
		
		// File.Create replaces an existing file of that name, and the using block closes the
		// stream before the log line.
		using(FileStream file = File.Create(Application.persistentDataPath + "/ " + fileName + ".banana"))
		{
			bf.Serialize(file, what);
		}
		Debug.Log("Saved Game: " + Application.persistentDataPath + "/ " + fileName + ".banana");
	}
	public static object LoadGame(string fileName)
	{	
		// A missing file returns null instead of throwing, so callers must check for null before
		// casting.
		if(File.Exists(Application.persistentDataPath + "/ " + fileName + ".banana"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			object returnValue;
			using(FileStream file = File.Open(Application.persistentDataPath + "/ " + fileName + ".banana", FileMode.Open))
			{
				returnValue = bf.Deserialize(file);
			}
			Debug.Log("Loaded Game: " + fileName);
			return returnValue;
		}
		else
		{
			Debug.Log ("File doesn't exist!");
		}
		return null;
	}
	
}

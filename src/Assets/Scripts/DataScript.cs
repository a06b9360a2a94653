/*
 * Keeps the player's progress in the static playerData and stores it as a BinaryFormatter file at
 * Application.persistentDataPath + Constants.fileName, so Constants.initConstants must run first.
 * save writes a .tmp file and then moves it over the real one, so a failed write leaves the
 * previous save in place. load returns false for a missing or unreadable file and otherwise
 * replaces playerData.
 */
using System.IO;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class DataScript {
	public static PlayerData playerData = new PlayerData();
	public static int attempts;
	public static bool fileLoaded = false;
	public static bool instantShowLevel = false;
	public static bool instantShowHome = false;

	public static int startTransitionBegin;
	public static int startTransitionEnd;

	public static void save() {
		BinaryFormatter bf = new BinaryFormatter ();
		using (FileStream file = File.Create (Application.persistentDataPath + Constants.fileName + ".tmp")) {
			bf.Serialize (file, playerData);
		}
		File.Move (Application.persistentDataPath + Constants.fileName + ".tmp", Application.persistentDataPath + Constants.fileName, true);
	}

	public static bool load() {
		if (File.Exists (Application.persistentDataPath + Constants.fileName)) {
			BinaryFormatter bf = new BinaryFormatter ();
			bf.Binder = new PlayerDataBinder ();
			using (FileStream file = File.Open(Application.persistentDataPath + Constants.fileName, FileMode.Open)) {
				try {
					// On failure playerData keeps its current value. Only SerializationException
					// is caught, so any other exception reaches the caller.
					playerData = (PlayerData)bf.Deserialize (file);
				} catch (SerializationException) {
					return false;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Resolves each type named in the stream. Only PlayerData, int[], bool[] and bool[][] are
	/// mapped; any other name throws SerializationException, which load turns into false.
	/// </summary>
	sealed class PlayerDataBinder : SerializationBinder {
		public override System.Type BindToType(string assemblyName, string typeName) {
			if (typeName == typeof(PlayerData).FullName) {
				return typeof(PlayerData);
			}
			if (typeName == typeof(int[]).FullName) {
				return typeof(int[]);
			}
			if (typeName == typeof(bool[]).FullName) {
				return typeof(bool[]);
			}
			if (typeName == typeof(bool[][]).FullName) {
				return typeof(bool[][]);
			}
			throw new SerializationException ("Unexpected type in save data: " + typeName);
		}
	}
}

[System.Serializable]
public class PlayerData {
	public int[] totalPlaytime;
	public int[] totalDeath;
	public int[] totalWin;
	public int[] percentage;
	public bool[] locked;

	public bool[][] obtainedCarrot;
	public int lastLevel;

	public int deathRavine;
	public int deathCaught;
	public int deathSqueezed;
	public int deathTrap;
	public int deathSpike;

	public int totalSlide;
	public int totalJump;
	public int springJump;
	public int holeIn;
	public int buttonPress;

	/// <summary>
	/// Gives every per-level array Constants.totalLevels (12) entries and gives each level three
	/// carrot flags. Counters start at 0.
	/// </summary>
	public void initData() {
		totalPlaytime = new int[Constants.totalLevels];
		totalDeath = new int[Constants.totalLevels];
		totalWin = new int[Constants.totalLevels];
		percentage = new int[Constants.totalLevels];
		locked = new bool[Constants.totalLevels];

		obtainedCarrot = new bool[Constants.totalLevels][];

		for (int i = 0; i < Constants.totalLevels; i++) {
			locked [i] = (i == 0 ? false : false);

			obtainedCarrot [i] = new bool[3];	
		}

		deathRavine = 0;
		deathCaught = 0;
		deathSqueezed = 0;
		deathTrap = 0;
		deathSpike = 0;

		totalSlide = 0;
		totalJump = 0;
		springJump = 0;
		holeIn = 0;
		buttonPress = 0;
	}
}

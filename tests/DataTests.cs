/*
 * Checks the save file round trip: data written by DataScript.save comes back from
 * DataScript.load, and a file of another type or of plain text is refused. Every test gets a fresh
 * temporary folder as the data path, and tests run one at a time because they share static fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataTests {
	public DataTests() {
		Application.persistentDataPath = Directory.CreateTempSubdirectory("lop").FullName;
		Constants.initConstants();
	}

	[Fact]
	public void saveThenLoadGivesBackThePlayerData() {
		DataScript.playerData = new PlayerData();
		DataScript.playerData.initData();
		DataScript.playerData.totalJump = 7;
		DataScript.playerData.obtainedCarrot[2][1] = true;
		DataScript.playerData.percentage[5] = 64;
		DataScript.save();

		DataScript.playerData = null;
		Assert.True(DataScript.load());
		Assert.Equal(7, DataScript.playerData.totalJump);
		Assert.True(DataScript.playerData.obtainedCarrot[2][1]);
		Assert.Equal(64, DataScript.playerData.percentage[5]);
	}

	[Fact]
	public void aSaveFileOfAnotherTypeOrCutShortIsRefused() {
		// kept is the very object that load must leave in place after both refused files.
		PlayerData kept = DataScript.playerData = new PlayerData();
		using (FileStream file = File.Create(Application.persistentDataPath + Constants.fileName)) {
			new BinaryFormatter().Serialize(file, new List<string> { "not a player" });
		}
		Assert.False(DataScript.load());
		File.WriteAllText(Application.persistentDataPath + Constants.fileName, "cut short");
		Assert.False(DataScript.load());
		Assert.Same(kept, DataScript.playerData);
	}
}

using System.IO;
using UnityEngine;

// Plays the game through the Host as a player would: each start is a new run of the program on
// this test's own data folder, and what it prints is handed back.
public class Play {
	/// <summary>
	/// Each Play gets its own temporary data folder, so saves never leak between tests.
	/// </summary>
	public readonly string data = Directory.CreateTempSubdirectory("lop").FullName;
	private StringWriter printed = new StringWriter();

	public string start(params string[] lines) {
		Application.persistentDataPath = data;
		// A fresh writer for each start makes start return only that run's output.
		Engine.output = printed = new StringWriter();
		Game.start();
		type(lines);
		return printed.ToString();
	}

	// A start that plays the animated comic to its end and waits for the menu.
	public string menu(params string[] lines) => start("send Comic moveToMenu", "wait 5") + type(lines);

	// A start that goes from the menu to level n and waits for its fade to end.
	public string level(int n, params string[] lines) => menu("send Menu goToLevel " + n, "wait 3.5") + type(lines);

	public string type(params string[] lines) {
		// Only text printed after this offset belongs to these lines.
		int from = printed.GetStringBuilder().Length;
		foreach (string line in lines)
			Game.execute(line);
		return printed.ToString().Substring(from);
	}

	/// <summary>
	/// Trim drops the trailing newline the show line prints.
	/// </summary>
	public string show(string name) => type("show " + name).Trim();

	public static T find<T>(string name) => Engine.find(name).GetComponent<T>();
}

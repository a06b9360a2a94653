// The start: `dotnet run --project examples/Host -- [--data DIR] [FILE]` reads typed lines from
// FILE, or from the keyboard, and plays them; the data folder comes from --data or LOPSURVIVAL_DATA.
using System;
using System.IO;
using UnityEngine;

int next = 0;
if (args.Length > 1 && args[0] == "--data") {
	Application.persistentDataPath = args[1];
	next = 2;
}
TextReader input = args.Length > next ? new StreamReader(args[next]) : Console.In;
Game.start();
string line;
while (!Engine.quit && (line = input.ReadLine()) != null)
	Game.execute(line);

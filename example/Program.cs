using System;
using UnityEngine;

// Starts the game at a scene (0 menu, 1 and 2 the range, 3 the missions) and plays the commands read
// from standard input, one a line, until the input ends or the game quits.
if (args.Length > 1)
	MISSITIONMANAGER.missionnumber = int.Parse(args[1]);
Application.builder = host.build;
Application.LoadLevel(args.Length > 0 ? int.Parse(args[0]) : 0);
string line;
while (Application.isPlaying && (line = Console.ReadLine()) != null)
	host.command(line);

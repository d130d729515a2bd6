// The example program: it does the engine's part for the game's scripts. It loads level 0 and reads
// commands, one a line, until quit, the end of input or the game's own Quit.
using System;
using UnityEngine;

Console.WriteLine("commands: " + Host.Commands);
Host.Start();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
	Host.Run(line);

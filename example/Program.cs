using System;
using UnityEngine;

// Reads one command a line; ends at the end of input or when the game quits.
Host host = new Host();
string line;
while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
{
	Console.Write(host.Execute(line));
}

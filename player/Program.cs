// The start: stands in for the Unity player. Builds the scene, runs frames, reads commands from stdin.
using System;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		Player.Build();
		string line;
		while (!FrameLoop.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			Player.Do(line);
		}
		FrameLoop.ApplicationQuit();
	}
}

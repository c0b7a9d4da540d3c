using System;
using UnityEngine;

/// <summary>The Unity player's stand-in: builds the scene, then turns typed commands into frames and input.</summary>
public static class Program
{
	public static void Main(string[] args)
	{
		var session = new Session();
		Console.WriteLine(session.Describe());
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (!session.Run(line)) { Console.WriteLine("commands: wait N, hold N, tap, click NAME, key NAME, mouse X Y, gui LABEL, pause, resume, quit"); continue; }
			if (!Engine.QuitRequested) Console.WriteLine(session.Describe());
		}
	}
}

using System;

/// <summary>The Unity player's stand-in: builds the scene, then turns typed commands into frames and input.</summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Console.WriteLine("host: the scene comes with the next step");
	}
}

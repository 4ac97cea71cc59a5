// The host: does Unity's part for the game's scripts. Starts in the menu scene and reads commands from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        Engine.Frame();
        Console.WriteLine("scene " + Application.loadedLevelName + " (type commands; see README)");
        string line;
        while ((line = Console.ReadLine()) != null && Host.Execute(line)) { }
    }
}

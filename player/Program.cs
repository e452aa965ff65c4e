// The player: does the Unity player's part on the engine stand-in. It registers the scenes,
// loads "menu", then runs one typed command a line and prints the screen after each.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        EngineHost.LoadScene("menu");
        EngineHost.RunFrame(PlayerCommands.FrameLength);
        Console.WriteLine(PlayerCommands.DescribeScreen());
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            if (PlayerCommands.Run(line))
            {
                Console.WriteLine(PlayerCommands.DescribeScreen());
            }
        }
        PlayerPrefs.Save();
    }
}

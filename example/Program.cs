using System;

using UnityEngine;

/// <summary>
/// The start: registers the scenes, loads the main menu and plays the commands typed on standard
/// input, printing the state after each, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("SceneMainMenu");
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() != "")
            {
                Console.WriteLine("> " + line);
                if (Host.Run(line))
                {
                    Console.WriteLine(Host.Status());
                }
            }
        }
    }
}

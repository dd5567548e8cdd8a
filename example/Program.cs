using System;
using UnityEngine;

/// <summary>
/// Starts the game on the stand-in engine: scene 0, or the scene named as the argument, then one
/// verb per input line until the input ends or the game quits. PlayerPrefs are kept in
/// PlayerPrefs.txt in the current folder.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.UseFile("PlayerPrefs.txt");
        Host.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            Host.Do(line);
            PlayerPrefs.Save();
        }
        PlayerPrefs.Save();
    }
}

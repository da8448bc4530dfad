using System;
using UnityEngine;

// The start: builds the scenes, loads the welcome scene and plays commands read from standard input.
Host.Begin(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt");
string line;
while (!EngineHost.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (Console.IsInputRedirected)
    {
        Console.WriteLine("> " + line);
    }
    Host.Run(line);
}

/*
 * Loads the scene, prints the screen size and the first status, then answers each input line until
 * input ends.
 */
using System;
using UnityEngine;

Scene.Load();
Console.WriteLine($"screen {Screen.width}x{Screen.height}{(Screen.fullScreen ? " full screen" : "")}");
Console.WriteLine(Scene.Status());
string line;
while ((line = Console.ReadLine()) != null)
{
    // Echoes piped commands so the output reads as a transcript.
    if (Console.IsInputRedirected)
        Console.WriteLine("> " + line);
    Console.WriteLine(Scene.Handle(line));
}

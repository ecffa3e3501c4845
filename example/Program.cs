// Starts the game at scene 0 and plays it from the commands on standard input (see Host).
using System;
using UnityEngine;

Host.Start();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    try
    {
        Console.Write(Host.Do(line));
    }
    catch (Exception e)
    {
        Console.WriteLine(e);
    }
}

// The host: does Unity's part for the game. It builds the scene (a Canvas, and a GameManager), runs frames in
// real time, and takes the player's commands from standard input, one a line, until quit or end of input.
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = new UTF8Encoding(false);
        Console.InputEncoding = new UTF8Encoding(false);
        new GameObject("Canvas");
        new GameObject("GameManager").AddComponent<GameManager>();
        var commands = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string read;
            while ((read = Console.ReadLine()) != null) commands.Add(read);
            commands.CompleteAdding();
        }) { IsBackground = true };
        reader.Start();
        while (!commands.IsCompleted)
        {
            Engine.Run(0);
            if (!commands.TryTake(out string line)) continue;
            if (line.Trim() == "quit") break;
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            string output = Driver.Execute(line);
            if (output.Length > 0) Console.WriteLine(output);
        }
        Engine.Quit();
    }
}

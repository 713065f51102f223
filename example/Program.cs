// The example's entry point: plays Unity's part for the orchard game. Builds the scenes in code,
// starts on the start scene and reads the player's commands from standard input, one a line
// (tap/wait/sdk/show/quit, see Game.Command).
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = new UTF8Encoding(false);
        Console.InputEncoding = new UTF8Encoding(false);
        // As Unity's player: a script's exception is logged (standard error) and the game goes on.
        Engine.ThrowOnError = false;
        string persistent = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "save");
        Game.Setup(persistent);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Game.Command(line))
            {
                break;
            }
        }
    }
}

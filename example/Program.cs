// The game's start: builds the scene, lets it start, then reads commands from standard input, one a line, and
// after each prints what the screen shows. Options: --data DIR (where saves are kept), --log (the game's own log).
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var logging = false;
            for (var i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length)
                {
                    Application.persistentDataPath = args[++i];
                }
                else if (args[i] == "--log")
                {
                    logging = true;
                }
            }

            GameScene.Build(logging);
            EngineLoop.RunFor(1f, Host.FrameTime);
            Console.Write(Host.Describe());

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line.Trim());
                var goOn = Host.Execute(line);
                Console.Write(Host.Describe());
                if (!goOn)
                {
                    break;
                }
            }
            PlayerPrefs.Save();
        }
    }
}

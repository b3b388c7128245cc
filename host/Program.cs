// The start: builds the scene, loads it and runs frames of 0.02 s, one typed command a line.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The save folder defaults to "save" under the working directory, and the flags below
            // can override it.
            string data = Path.Combine(Directory.GetCurrentDirectory(), "save");
            string timeurl = "http://127.0.0.1:8123/";
            // Arguments are read in flag–value pairs. A last flag with no value is ignored, and an
            // unknown flag is skipped together with its value.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--data") data = args[i + 1];
                else if (args[i] == "--timeurl") timeurl = args[i + 1];
            }
            // Set to UTF-8 so the Chinese labels and log lines print intact.
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Commands game = Commands.Start(data, timeurl);
            Console.Write(game.Output());
            string line;
            // Ends at end of input or on a line that is "quit" once trimmed.
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Console.Write(game.Run(line));
            }
            return 0;
        }
    }
}

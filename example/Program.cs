// The host's entry: starts the game at scene 0 and reads commands, one a line, from standard input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Program
    {
        /// Clears the engine, registers the scenes and loads scene 0, as a launch of the game does.
        public static void Launch()
        {
            Engine.Reset();
            Scenes.Register();
            SceneManager.LoadScene(0);
            Engine.Frame(1f / 60f);
        }

        public static void Main()
        {
            Launch();
            string line;
            while (!Engine.quit && (line = Console.ReadLine()) != null)
            {
                try { Commands.Run(line); }
                catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
            }
        }
    }
}

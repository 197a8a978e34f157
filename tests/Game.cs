// Test helpers: a launch of the game on a save file of the test's own, and the host's commands.
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class Game
    {
        /// Launches the game on a fresh save file, or on the given saved values.
        public static void Launch(Action<string> before = null)
        {
            string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
            before?.Invoke(prefs);
            Server.ApiClient.loggedIn = false;
            Server.ApiClient.session = null;
            Debug.quiet = true;
            Program.Launch();
            Engine.Run(0.2f);
        }

        /// Restarts the game on the same save file.
        public static void Relaunch()
        {
            Program.Launch();
            Engine.Run(0.2f);
        }

        public static void Do(params string[] commands)
        {
            foreach (string c in commands) Commands.Run(c);
        }

        public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

        public static string Text(string name) => GameObject.Find(name).GetComponent<TMPro.TextMeshProUGUI>().text;

        public static bool Active(string name) => GameObject.Find(name) != null;
    }
}

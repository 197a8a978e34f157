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
            Relaunch();
        }

        /// Restarts the game on the same save file, its static state as a new process has it.
        public static void Relaunch()
        {
            Server.ApiClient.loggedIn = false;
            Server.ApiClient.session = null;
            PauseMenu.GameIsPaused = false;
            Debug.quiet = true;
            Program.Launch();
            Engine.Run(0.2f);
        }

        /// Launches with the given saved values, then plays Endless from the menu, past the first-time screen.
        public static void PlayEndless(string prefs = "", bool spawning = false)
        {
            Launch(p => File.WriteAllText(p, "{\"starts\":{\"i\":1},\"deaths\":{\"i\":1},\"hasPlayedTutorial\":{\"i\":1}" + prefs + "}"));
            Do("click Endless", "click PlayEndless");
            GameObject.Find("FoodSpawner").GetComponent<FallingObjects.FoodSpawner>().enabled = spawning;
        }

        /// A copy of one of the spawner's falling objects, at a position.
        public static GameObject Spawn(string field, Vector2 position)
        {
            var spawner = GameObject.Find("FoodSpawner").GetComponent<FallingObjects.FoodSpawner>();
            var prefab = (GameObject)typeof(FallingObjects.FoodSpawner).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .GetValue(spawner);
            return UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);
        }

        public static GameManager Manager => Find<GameManager>();

        /// Takes the three hits that end a run, past the invincibility each hit gives.
        public static void Die()
        {
            for (int i = 0; i < 3; i++)
            {
                Manager.invicibilityFrame = false;
                Manager.HealthSystem.TakeDamage(1);
            }
            Do("wait 0.1");
        }
        public static GameObject Player => GameObject.FindGameObjectWithTag("Player");

        public static void Do(params string[] commands)
        {
            foreach (string c in commands) Commands.Run(c);
        }

        /// What the game prints on the console while the action runs.
        public static string Printed(Action action)
        {
            var log = new StringWriter();
            TextWriter out_ = Console.Out;
            Console.SetOut(log);
            Debug.quiet = false;
            try { action(); }
            finally { Debug.quiet = true; Console.SetOut(out_); }
            return log.ToString();
        }

        public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

        public static string Text(string name) => GameObject.Find(name).GetComponent<TMPro.TextMeshProUGUI>().text;

        public static bool Active(string name) => GameObject.Find(name) != null;
    }
}

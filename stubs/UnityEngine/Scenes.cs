// Stand-in for Unity's SceneManagement: the host registers its scenes in build order with the code
// that builds each; a load happens at the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static int? pending;
        static Scene active;
        public static event UnityAction<Scene> sceneUnloaded;

        /// The host registers a scene; its build index is its place in this list.
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            int index = scenes.FindIndex(s => s.name == sceneName);
            if (index < 0) throw new ArgumentException($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
            LoadScene(index);
        }

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static void LoadPending()
        {
            if (pending == null) return;
            int index = pending.Value;
            pending = null;
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.transform.parent == null && !go.keep) Engine.DestroyNow(go);
            Scene old = active;
            if (scenes.Count > 0 && old.name != null) sceneUnloaded?.Invoke(old);
            active = new Scene { name = scenes[index].name, buildIndex = index };
            Engine.Build(scenes[index].build);
        }

        internal static void Reset()
        {
            if (active.name != null) sceneUnloaded?.Invoke(active);
            scenes.Clear();
            pending = null;
            active = default;
            sceneUnloaded = null;
        }
    }
}

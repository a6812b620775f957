// A stand-in for the Unity engine: scenes are builders that the host registers; a load removes
// every object and runs the builder again.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static int? pending;

        /// <summary>
        /// Stand-in only: registers the code that builds the scene of that index.
        /// </summary>
        public static void AddScene(int sceneBuildIndex, Action build)
        {
            scenes[sceneBuildIndex] = build;
        }

        /// <summary>
        /// Loads the scene at the end of the frame; the host, between frames, loads it at once.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;

            if (!Engine.running)
            {
                LoadPending();
            }
        }

        internal static void LoadPending()
        {
            if (pending is int index)
            {
                pending = null;
                Engine.Clear();
                scenes[index]();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    // A namespace that the game names and takes nothing from.
    static class Unused
    {
    }
}

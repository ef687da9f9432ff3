// The rest of the plain stand-in for the Unity engine in UnityEngine.cs: UI text and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The start registers the scenes.
        public static readonly Dictionary<string, Action> builders = new();
        // An async load happens at the start of the next frame.
        internal static string pending;

        public static void LoadScene(string name) { GameObject.scene.Clear(); builders[name](); }
        public static void LoadSceneAsync(string name) => pending = name;
    }
}

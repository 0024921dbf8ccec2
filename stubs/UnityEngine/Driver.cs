// Stand-in engine: the members that the host (the Unity player's part) and the tests use to drive
// it. They are not Unity API: register scenes and Resources entries, build prefabs, step frames,
// press the pointer, a key or an OnGUI button, and read what is running.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Driver
    {
        /// <summary>Where printed lines go: print(), scene loads, analytics events, activity calls.</summary>
        public static Action<string> Output = Console.WriteLine;

        public static void Print(string line)
        {
            Output(line);
        }

        /// <summary>Forgets every scene, object, timer and resource, and reads PlayerPrefs from this file.</summary>
        public static void Reset(string prefsFile)
        {
            Engine.Reset();
            Resources.assets.Clear();
            PlayerPrefs.Reset(prefsFile);
            AndroidActivity.Reset();
            Umeng.Analytics.Reset();
        }

        public static void RegisterScene(string name, Action build)
        {
            Engine.scenes[name] = build;
        }

        public static void RegisterResource(string path, Object asset)
        {
            Resources.assets[path] = asset;
        }

        /// <summary>Builds an object that is not part of the running scene, as a prefab is.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            bool was = Engine.buildingPrefab;
            Engine.buildingPrefab = true;
            try { return build(); }
            finally { Engine.buildingPrefab = was; }
        }

        public static void LoadScene(string name)
        {
            Engine.LoadScene(name);
        }

        public static string SceneName { get { return Engine.sceneName; } }

        /// <summary>The running scene's objects, and those kept across loads, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects { get { return Engine.objects.Where(o => o.IsLive).ToList(); } }

        public static IReadOnlyDictionary<string, int> Prefs { get { return PlayerPrefs.Values; } }

        public static void Frame()
        {
            Engine.Step(null);
        }

        public static void Wait(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += Engine.frameTime) Frame();
        }

        /// <summary>The pointer goes to this screen point and is down for one frame; then NGUI's
        /// OnClick goes to the target, if any.</summary>
        public static void Press(Vector3 screenPoint, GameObject target)
        {
            Input.mousePosition = screenPoint;
            Input.mouseDown = true;
            try { Engine.Step(() => { if (target != null && target.IsLive) target.SendMessage("OnClick"); }); }
            finally { Input.mouseDown = false; }
        }

        public static void Key(KeyCode key)
        {
            Input.keyDown = key;
            try { Frame(); }
            finally { Input.keyDown = KeyCode.None; }
        }

        /// <summary>Clicks the OnGUI button with this text; false when no such button was drawn.</summary>
        public static bool ClickGui(string text)
        {
            if (!GUI.drawn.Contains(text)) return false;
            GUI.clicked = text;
            try { Frame(); }
            finally { GUI.clicked = null; }
            return true;
        }

        public static IEnumerable<Component> Components(GameObject go) { return go.components.ToList(); }
        public static string AnimatorClip(Animator animator) { return animator.playing?.name; }
    }
}

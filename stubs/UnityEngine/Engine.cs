// Stand-in for the Unity player's inner loop: messages by name, Instantiate and Destroy, Invoke,
// coroutines, trigger contacts and scene loading. Internal; the host drives it through Driver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class PendingInvoke { public MonoBehaviour owner; public string method; public double due; }

        internal const float frameTime = 0.02f;
        internal static double now;
        internal static bool building, buildingPrefab;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Action> endOfFrame = new List<Action>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        internal static string sceneName = "", pendingScene;
        static List<GameObject> pendingDestroy = new List<GameObject>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Reset()
        {
            now = 0;
            building = buildingPrefab = false;
            objects = new List<GameObject>();
            invokes = new List<PendingInvoke>();
            coroutines = new List<Coroutine>();
            endOfFrame = new List<Action>();
            loads = new List<AsyncOperation>();
            scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
            sceneName = "";
            pendingScene = null;
            pendingDestroy = new List<GameObject>();
            Physics.contacts.Clear();
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message by name, private ones too; an exception is printed and play goes on.</summary>
        internal static void Send(Component target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return;
            int count = m.GetParameters().Length;
            object[] pass = count == 0 ? null : args.Length >= count ? args.Take(count).ToArray() : new object[count];
            try
            {
                m.Invoke(target, pass);
            }
            catch (TargetInvocationException e)
            {
                Driver.Print(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + target.GetType().Name + "." + name + ")");
            }
        }

        static IEnumerable<Behaviour> Behaviours(GameObject go)
        {
            return go.components.OfType<Behaviour>();
        }

        internal static void Wake(Behaviour b)
        {
            if (building) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled) Send(b, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (building) return;
            foreach (Behaviour b in Behaviours(go).ToList())
            {
                if (nowActive) Wake(b);
                else if (b.awoken && b.enabled) Send(b, "OnDisable");
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
        }

        static List<Behaviour> Running(bool started)
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in objects)
                if (go.IsLive && go.activeInHierarchy)
                    foreach (Behaviour b in Behaviours(go))
                        if (b.enabled && b.started == started) list.Add(b);
            return list;
        }

        static bool Runs(Behaviour b)
        {
            return b.enabled && b.gameObject.IsLive && b.gameObject.activeInHierarchy;
        }

        // ---- the frame ----

        internal static void Step(Action afterUpdate)
        {
            // Each step is exactly frameTime of game time and sends FixedUpdate once, while Unity
            // may run FixedUpdate zero or several times per frame depending on its fixed timestep.
            now += frameTime;
            for (List<Behaviour> fresh = Running(false); fresh.Count > 0; fresh = Running(false))
                foreach (Behaviour b in fresh)
                    if (Runs(b) && !b.started)
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
            Dispatch("FixedUpdate");
            Physics.Step();
            // No LateUpdate is sent; Unity sends it after Update and the coroutines of each frame.
            Dispatch("Update");
            afterUpdate?.Invoke();
            RunInvokes();
            RunCoroutines();
            GUI.drawn.Clear();
            // OnGUI runs once per frame here, while Unity calls it for each GUI event, at least
            // for the layout and repaint passes.
            Dispatch("OnGUI");
            EndOfFrame();
        }

        static void Dispatch(string message)
        {
            foreach (Behaviour b in Running(true))
                if (Runs(b)) Send(b, message);
        }

        static void RunInvokes()
        {
            while (true)
            {
                PendingInvoke next = invokes.Where(i => i.due <= now + 1e-6).OrderBy(i => i.due).FirstOrDefault();
                if (next == null) return;
                invokes.Remove(next);
                if (!next.owner.gameObject.destroyed) Send(next.owner, next.method);
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                GameObject go = c.owner.gameObject;
                if (go.destroyed || !go.activeInHierarchy)
                {
                    coroutines.Remove(c);
                    continue;
                }
                // Any yielded value other than an unfinished AsyncOperation resumes next frame;
                // Unity also waits out a WaitForSeconds and runs a yielded nested coroutine to its
                // end before resuming.
                if (c.routine.Current is AsyncOperation op && !op.isDone) continue;
                try
                {
                    if (!c.routine.MoveNext()) coroutines.Remove(c);
                }
                catch (Exception e)
                {
                    coroutines.Remove(c);
                    Driver.Print(e.GetType().Name + ": " + e.Message + " (" + c.owner.GetType().Name + " coroutine)");
                }
            }
        }

        static void EndOfFrame()
        {
            List<Action> later = endOfFrame;
            endOfFrame = new List<Action>();
            foreach (Action a in later) a();
            foreach (GameObject go in pendingDestroy) Remove(go);
            pendingDestroy.Clear();
            foreach (AsyncOperation op in loads.ToList())
                if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    op.isDone = true;
                    pendingScene = op.sceneName;
                }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        // ---- scenes ----

        internal static void LoadScene(string name)
        {
            string key = scenes.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
            if (key == null)
            {
                Driver.Print("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in objects.ToList())
                if (go.transform.parent == null && !go.keepOnLoad) Remove(go);
            int first = objects.Count;
            sceneName = key;
            building = true;
            try
            {
                scenes[key]();
            }
            finally
            {
                building = false;
            }
            Driver.Print("scene " + key + " loaded");
            foreach (GameObject go in objects.Skip(first).ToList())
                if (go.IsLive && go.activeInHierarchy)
                    foreach (Behaviour b in Behaviours(go).ToList()) Wake(b);
        }

        // ---- Destroy ----

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject go) pendingDestroy.Add(go);
            else if (obj is Component c) endOfFrame.Add(() => c.gameObject.components.Remove(c));
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
            // Nothing is sent to the removed behaviours here; Unity sends OnDisable to the enabled
            // ones and OnDestroy to the awakened ones of a destroyed object, also when a scene
            // load removes it.
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            go.transform.SetParent(null, false);
            objects.Remove(go);
            invokes.RemoveAll(i => i.owner.gameObject == go);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (copy.IsLive && copy.activeInHierarchy) ActivationChanged(copy, true);
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.gameObject = copy;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        /// <summary>References that point inside the original point at the copy; arrays and lists are copied.</summary>
        internal static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string) return value;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is EventDelegate del) return del.Retarget(Remap(del.target, map));
            return value;
        }
    }
}

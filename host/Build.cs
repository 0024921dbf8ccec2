// Helpers that make objects the way the Unity editor's scenes and inspector would.
using UnityEngine;

static class Build
{
    /// <summary>The UI sits far from the board, so a tap on the UI never lands on a tile.</summary>
    public static readonly Vector3 uiOrigin = new Vector3(0, 0, -10000);

    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static GameObject UIRoot()
    {
        GameObject root = Obj("UI Root");
        root.transform.localPosition = uiOrigin;
        return root;
    }

    public static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    public static UILabel Label(string name, Transform parent, string text, float x = 0, float y = 0)
    {
        UILabel label = Obj(name, parent, x, y).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    /// <summary>A button named after its handler (with an int argument appended), wired as NGUI's inspector does.</summary>
    public static GameObject Button(Transform parent, MonoBehaviour target, string method, params object[] args)
    {
        string name = method + (args.Length > 0 ? args[0].ToString() : "");
        return Button(name, parent, target, method, args);
    }

    public static GameObject Button(string name, Transform parent, MonoBehaviour target, string method, params object[] args)
    {
        GameObject go = Obj(name, parent);
        UIButton button = go.AddComponent<UIButton>();
        button.normalSprite = name;
        button.onClick.Add(new EventDelegate(target, method, args));
        return go;
    }

    public static T Tween<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.enabled = false;
        return tween;
    }

    public static BoxCollider Box(GameObject go, float size = 1)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(size, size, size);
        return box;
    }

    public static Texture2D Texture(string name)
    {
        return new Texture2D(64, 64) { name = name };
    }
}

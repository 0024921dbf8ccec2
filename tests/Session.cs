// Test helper: a fresh game through the host, with its own PlayerPrefs file and captured output.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

class Session
{
    public readonly List<string> Lines = new List<string>();
    public readonly string PrefsFile;
    public GameHost Host;

    /// <summary>Boots from "loading" (or the scene named) with these PlayerPrefs, e.g. "tips=0".</summary>
    public Session(string prefs = "", string scene = "loading", string file = null)
    {
        PrefsFile = file ?? Path.GetTempFileName();
        if (file == null) File.WriteAllText(PrefsFile, prefs.Replace(' ', '\n'));
        Host = new GameHost(PrefsFile, Lines.Add);
        Host.Start(scene);
    }

    /// <summary>Level N on the game screen, tutorial already seen, levels up to 4 open.</summary>
    public static Session InGame(int level, string prefs = "tips=3")
    {
        Session s = new Session("levelID=4 introduction=1 defaultLevelID=" + level + " " + prefs);
        return s.Do("click btn_Play", "click btn_PlayGame", "wait 3");
    }

    public Session Do(params string[] commands)
    {
        foreach (string c in commands) Host.Execute(c);
        return this;
    }

    public GameObject Get(string name) { return Host.Find(name); }
    public T Get<T>(string name) where T : class { return Host.Find(name)?.GetComponent<T>(); }
    public string Label(string name) { return Get<UILabel>(name).text; }
    public string Sprite(string name) { return Get<UIButton>(name).normalSprite; }
    public int Pref(string key) { return PlayerPrefs.GetInt(key); }
    public bool Printed(string text) { return Lines.Any(l => l.Contains(text)); }
    public bool Logged(string analyticsEvent) { return Umeng.Analytics.Events.Contains(analyticsEvent); }
    public IEnumerable<playerTranslate> Cubes { get { return Driver.Objects.Select(o => o.GetComponent<playerTranslate>()).Where(c => c != null); } }
    public bool Selected(string propButton) { return Get<UIButton>(propButton).defaultColor.b > Get<UIButton>(propButton).defaultColor.r; }
}

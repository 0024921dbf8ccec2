// The Unity player's part: starts a scene, runs frames and turns typed commands into taps, waits
// and key presses; after each command it prints what a player would see change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds only the output sink. The players, scene and prefs it reports on are all read through
/// Driver, which the constructor resets with the prefs file before the game's scenes are
/// registered.
/// </summary>
public class GameHost
{
    /// <summary>
    /// Receives every line the host prints. The constructor also hands it to Driver.Output, so
    /// lines from the game side reach the same place.
    /// </summary>
    readonly Action<string> output;

    /// <summary>prefsFile: the PlayerPrefs file, or null for PLAYERPREFS_FILE (else PlayerPrefs.prefs).</summary>
    public GameHost(string prefsFile, Action<string> output)
    {
        this.output = output;
        Driver.Reset(prefsFile);
        Driver.Output = output;
        // Register also calls Levels.Register, so the scene builders and the "level_N" and
        // "images/N" resources all exist before Start loads anything.
        Scenes.Register();
    }

    public void Start(string scene)
    {
        // The load and two frames run inside Changes, so the after-snapshot includes whatever the
        // new scene's scripts do in those frames. Since the scene name changes, every line of the
        // new scene is printed.
        Changes(() =>
        {
            Driver.LoadScene(scene);
            Driver.Frame();
            Driver.Frame();
        });
    }

    /// <summary>click NAME, tap X Z, wait SECONDS, key Escape, show, prefs.</summary>
    public void Execute(string command)
    {
        // Runs of spaces are dropped. A blank or all-space command returns before the echo, so it
        // prints nothing at all.
        string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        output("> " + command.Trim());
        // x and z are the out targets for the Number calls in the when guards. A tap or wait whose
        // numbers fail to parse fails its case and lands in default, which prints the usage line.
        float x = 0, z = 0;
        switch (words[0])
        {
            case "click" when words.Length == 2:
                // An active scene object, found by name or by a/b/c path, is tapped at its own
                // screen point and passed as the target. Only when none is found is a GUI button
                // tried. Changes returns ClickGui's bool, and false prints the error line.
                GameObject target = Find(words[1]);
                if (target != null) Changes(() => Tap(Camera.main.WorldToScreenPoint(target.transform.position), target));
                else if (!Changes(() => Driver.ClickGui(words[1]))) output("no active object or button named " + words[1]);
                break;
            case "tap" when words.Length == 3 && Number(words[1], out x) && Number(words[2], out z):
                // Screen coordinates: X is screen x and Z is screen y. The first collider on the
                // main camera's ray becomes the target. A miss still presses, with a null target.
                Vector3 point = new Vector3(x, z, 0);
                Changes(() => Tap(point, Physics.Raycast(Camera.main.ScreenPointToRay(point), out RaycastHit hit, float.PositiveInfinity) ? hit.collider.gameObject : null));
                break;
            case "wait" when words.Length == 2 && Number(words[1], out x):
                Changes(() => Driver.Wait(x));
                break;
            // Enum.TryParse is case-sensitive here, so "key Escape" works and "key escape" falls
            // to the usage line.
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                Changes(() => Driver.Key(key));
                break;
            // Prints the whole description without diffing. Lines come in the dictionary's own
            // order.
            case "show":
                output("scene " + Driver.SceneName);
                foreach (var line in Describe()) output("  " + line.Value);
                break;
            case "prefs":
                // Ordinal sorting keeps the prefs listing stable between runs.
                foreach (var pref in Driver.Prefs.OrderBy(p => p.Key, StringComparer.Ordinal)) output("  " + pref.Key + " = " + pref.Value);
                break;
            default:
                output("commands: click NAME | tap X Z | wait SECONDS | key Escape | show | prefs");
                break;
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on every machine. NumberStyles.Float also
    /// accepts a sign and an exponent, such as "-1e-1".
    /// </summary>
    static bool Number(string word, out float value)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>The pointer is down for a frame and NGUI's OnClick follows; one more frame lets a new scene start.</summary>
    static void Tap(Vector3 screenPoint, GameObject target)
    {
        Driver.Press(screenPoint, target);
        Driver.Frame();
    }

    /// <summary>The active object with this name, or with this path a/b/c.</summary>
    public GameObject Find(string name)
    {
        // Matches the path from its end upward. "b/c" needs an object named c whose parent is b,
        // and ancestors above b are not checked. When several active objects match, the first in
        // Driver.Objects wins.
        string[] path = name.Split('/');
        return Driver.Objects.FirstOrDefault(go =>
        {
            if (!go.activeInHierarchy) return false;
            Transform t = go.transform;
            for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != path[i]) return false;
            return true;
        });
    }

    /// <summary>
    /// Diffs what a player sees around one action. It snapshots the description, the prefs as
    /// strings and the scene name, runs the action, then describes again. If the scene changed,
    /// every new line prints. Otherwise only new or changed lines print, and then "gone" lines for
    /// removed ones. New or changed prefs print as "saved". Removed prefs are not reported.
    /// </summary>
    T Changes<T>(Func<T> act)
    {
        // Pref values are compared as strings, so the comparison works whatever type each value
        // holds.
        Dictionary<string, string> before = Describe(), prefs = Driver.Prefs.ToDictionary(p => p.Key, p => p.Value.ToString());
        string scene = Driver.SceneName;
        T result = act();
        Dictionary<string, string> after = Describe();
        foreach (var line in after)
            if (scene != Driver.SceneName || !before.TryGetValue(line.Key, out string was) || was != line.Value && !line.Key.StartsWith("~")) output("  " + line.Value);
        if (scene == Driver.SceneName)
            foreach (var line in before.Where(l => !after.ContainsKey(l.Key))) output("  " + line.Value.Substring(0, line.Value.IndexOf(':')) + ": gone");
        foreach (var pref in Driver.Prefs)
            if (!prefs.TryGetValue(pref.Key, out string was) || was != pref.Value.ToString()) output("  saved " + pref.Key + " = " + pref.Value);
        return result;
    }

    void Changes(Action act)
    {
        // Lets commands with no result share the one diffing path.
        Changes(() => { act(); return true; });
    }

    /// <summary>What a player sees, one line per object, keyed by the object's path.</summary>
    public Dictionary<string, string> Describe()
    {
        // Only active objects are described. Objects with nothing recognisable (Describe returns
        // null) get no line, so a change on them is never reported.
        Dictionary<string, string> lines = new Dictionary<string, string>();
        foreach (GameObject go in Driver.Objects.Where(o => o.activeInHierarchy))
        {
            string text = Describe(go);
            bool scenery = go.GetComponent<UVanimation>() != null || go.GetComponent<UVrotation>() != null || go.GetComponent<moveSprite>() != null;
            // The key is path plus hash code, so same-named siblings keep separate lines.
            // UVanimation, UVrotation and moveSprite objects get a "~" prefix, so their constant
            // motion is not echoed after every command.
            if (text != null) lines[(scenery ? "~" : "") + Path(go) + "#" + go.GetHashCode()] = Name(go) + ": " + text;
        }
        // Board rows sit in the same dictionary, so a changed row prints like any changed object.
        foreach (var row in Board()) lines["board " + row.Key] = row.Value;
        return lines;
    }

    /// <summary>A child's common name (Label, lock, onPress) is shown with its parent's.</summary>
    static string Name(GameObject go)
    {
        // Shared child names such as "Label" are prefixed with the parent's name, as in
        // "split/Label" or "level3/lock".
        bool common = go.name == "Label" || go.name == "lock" || go.name == "onPress" || go.name == "fall";
        return common ? go.transform.parent.name + "/" + go.name : go.name;
    }

    static string Path(GameObject go)
    {
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }

    static string Describe(GameObject go)
    {
        List<string> parts = new List<string>();
        playerTranslate cube = go.GetComponent<playerTranslate>();
        // A cube is summed up in a single line and its other components are not listed. "still"
        // shows when the child Animator reports no clip.
        if (cube != null)
            return "cube at " + go.transform.position + " facing " + go.transform.localEulerAngles.y + " heading " + cube._forward + (go.GetComponentInChildren<Animator>() is Animator a ? " " + (Driver.AnimatorClip(a) ?? "still") : "");
        if (go.name == "VirtualDirectionKey")
            return "picker at " + go.transform.position;
        if (go.name.EndsWith("(Clone)") && go.GetComponent<VirtualDirection>() != null)
            return "prop at " + go.transform.position + " tag " + go.tag;
        // Parts follow the order of Driver.Components. Each recognised component adds one phrase.
        foreach (Component c in Driver.Components(go))
        {
            switch (c)
            {
                // A red channel below 1 shows as grey. The level list's labels, at 0.5, read
                // "grey".
                case UILabel label: parts.Add("label \"" + label.text + "\"" + (label.color.r < 1 ? " grey" : "")); break;
                case UISprite sprite: parts.Add("sprite " + sprite.spriteName); break;
                case UIButton button:
                    // "blue" marks a button whose default colour has more blue than red.
                    parts.Add("button " + button.normalSprite + (button.defaultColor.b > button.defaultColor.r ? " blue" : ""));
                    if (go.name.StartsWith("introductionBtn")) parts.Add("at " + go.transform.localPosition);
                    break;
                case UISlider slider: parts.Add("bar " + slider.value.ToString("0.00", CultureInfo.InvariantCulture)); break;
                case SpriteRenderer image: parts.Add("image " + image.sprite?.name); break;
                case AudioSource audio: parts.Add("audio " + audio.clip?.name + (audio.isPlaying ? " playing" : " silent")); break;
                case TweenScale scale: if (!parts.Contains("scale")) parts.Add("scale " + go.transform.localScale); break;
                case TweenPosition move when go.GetComponent<playerTranslate>() == null: if (parts.All(p => !p.StartsWith("at"))) parts.Add("at " + go.transform.localPosition); break;
                case MeshRenderer mesh when go.GetComponent<UVanimation>() != null: parts.Add("texture offset " + mesh.material.GetTextureOffset("_MainTex")); break;
                case UVrotation spin: parts.Add("turned " + go.transform.localEulerAngles); break;
                case moveSprite drift: parts.Add("at " + go.transform.localPosition); break;
            }
            // "moving" is added once per object while any of its UITweeners is enabled.
            if (c is UITweener tween && tween.enabled && !parts.Contains("moving")) parts.Add("moving");
        }
        return parts.Count == 0 ? null : string.Join(", ", parts);
    }

    /// <summary>The board seen from above: . plain, n no-click, 1 one-step, O hole, E exit, R red
    /// trigger (r pressed), T transparent wood (# once solid), P a prop, @ a cube.</summary>
    static Dictionary<string, string> Board()
    {
        // Cells are keyed by rounded world x,z, so a cube at (1, 0.5, 2) lands on (1,2).
        // Precedence does not depend on object order: @ overwrites anything, P overwrites anything
        // but @, and a tile only fills an empty cell.
        Dictionary<(int, int), char> cells = new Dictionary<(int, int), char>();
        foreach (GameObject go in Driver.Objects.Where(o => o.activeInHierarchy && o.GetComponent<BoxCollider>() != null))
        {
            // UI objects and the picker's arrow colliders are not board cells.
            if (Path(go).StartsWith("UI Root") || go.transform.parent?.name == "VirtualDirectionKey") continue;
            Vector3 p = go.transform.position;
            (int, int) at = ((int)Math.Round(p.x), (int)Math.Round(p.z));
            char seen = cells.TryGetValue(at, out char c) ? c : ' ';
            if (go.GetComponent<playerTranslate>() != null) cells[at] = '@';
            else if (go.GetComponent<VirtualDirection>() != null) { if (seen != '@') cells[at] = 'P'; }
            else if (seen == ' ') cells[at] = Cell(go);
        }
        Dictionary<string, string> rows = new Dictionary<string, string>();
        // With no colliders in the scene the board adds no rows.
        if (cells.Count == 0) return rows;
        int x0 = cells.Keys.Min(k => k.Item1), x1 = cells.Keys.Max(k => k.Item1);
        // Rows run from the highest z down. Each row spans x0..x1 with spaces for empty cells, so
        // cells at x 0..3 give a row like ". . . E".
        for (int z = cells.Keys.Max(k => k.Item2); z >= cells.Keys.Min(k => k.Item2); z--)
        {
            string row = string.Join(" ", Enumerable.Range(x0, x1 - x0 + 1).Select(x => cells.TryGetValue((x, z), out char c) ? c : ' '));
            // {0,2} pads z to two characters, so "3" and "-2" rows line up.
            rows["z=" + z] = string.Format("board z={0,2} (x from {1}): {2}", z, x0, row);
        }
        return rows;
    }

    static char Cell(GameObject tile)
    {
        switch (tile.tag)
        {
            // Transparent wood is tagged fallWood, so the tomingControl cases must come before the
            // plain fallWood hole. The same tile reads '#' once its tag is Untagged.
            case "fallWood" when tile.GetComponent<tomingControl>() != null: return 'T';
            case "Untagged" when tile.GetComponent<tomingControl>() != null: return '#';
            case "noClickWood": return 'n';
            case "oneStep": return '1';
            case "fallWood": return 'O';
            case "exit": return 'E';
            // 'r' means the red child has sunk below y 0.
            case "triggerRed": return tile.GetComponent<triggerRed>()._red.transform.position.y < 0 ? 'r' : 'R';
            default: return '.';
        }
    }
}

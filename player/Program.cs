// The start: does the engine's part. It loads scene 0, runs one frame, then takes typed commands,
// one a line, from standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Register fills Engine.scenes, which Engine.Load indexes by scene number, so it has to
        // run before the first load.
        Scenes.Register();
        Application.LoadLevel(0);
        // This frame gives the new scene's components their Start and a first Update before any
        // command reads or changes them.
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>
    /// Runs one command; a name with spaces is written in double quotes. An error prints one line.
    /// </summary>
    public static void Run(string line)
    {
        // Words are quoted runs or runs of non-spaces, with the quotes trimmed: enter Bus0 "Corner
        // 1" gives enter, Bus0 and Corner 1. A missing word makes w[n] throw, and the catch prints
        // that as an error.
        string[] w = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
        if (w.Length == 0) return;
        try
        {
            switch (w[0])
            {
                case "set": Find(w[1]).GetComponent<Slider>().value = Number(w[2]); break;
                // The bound is recomputed on each pass as seconds divided by Time.deltaTime,
                // rounded. With a frame of 0.02 s, wait 1 runs 50 frames and wait 0.005 runs none.
                case "wait": for (int i = 0; i < Math.Round(Number(w[1]) / Time.deltaTime); i++) Engine.Frame(); break;
                case "enter": Engine.Enter(ColliderOf(w[1]), Find(w[2])); break;
                case "exit": Engine.Exit(ColliderOf(w[1]), Find(w[2])); break;
                case "move": Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); break;
                // held lasts until release, but down is cleared at the end of every Engine.Frame,
                // so a key counts as newly pressed for one frame only.
                case "key": foreach (string name in w.Skip(1)) { Input.held.Add(name); Input.down.Add(name); } break;
                case "release": foreach (string name in w.Skip(1)) Input.held.Remove(name); break;
                // The value comes first and every later word names an axis: axis -1 Horizontal
                // Vertical sets both to -1.
                case "axis": foreach (string name in w.Skip(2)) Input.axes[name] = Number(w[1]); break;
                case "load": Application.LoadLevel(int.Parse(w[1])); break;
                case "show": foreach (GameObject go in Engine.objects.Where(o => !o.transform.parent).ToList()) Show(go, ""); break;
                case "prefs": foreach (var pref in PlayerPrefs.values) Console.WriteLine(pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture)); break;
                default: Call(w); break;
            }
        }
        catch (Exception e)
        {
            // Errors from a method called through reflection arrive wrapped, so the inner
            // exception's message is printed.
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    public static GameObject Find(string name)
    {
        // Unlike GameObject.Find, this also matches inactive objects. With duplicate names the
        // earliest created wins, since objects keeps creation order.
        return Engine.objects.Find(o => o.name == name) ?? throw new ArgumentException("no object named " + name);
    }

    static Collider ColliderOf(string name)
    {
        return Find(name).GetComponent<Collider>() ?? throw new ArgumentException(name + " has no Collider");
    }

    /// <summary>
    /// Type.Method [arg]: calls the public method on the scene's component of that type, as a button
    /// or a slider's event does. A GameObject parameter gets the object named by arg, else the
    /// component's own object.
    /// </summary>
    static void Call(string[] w)
    {
        string[] typeMethod = w[0].Split('.');
        if (typeMethod.Length != 2) throw new ArgumentException("unknown command " + w[0]);
        // The implicit bool test skips destroyed behaviours, so the first live component with that
        // exact type name is used.
        MonoBehaviour target = Engine.behaviours.Find(b => b.GetType().Name == typeMethod[0] && b) ?? throw new ArgumentException("no " + typeMethod[0] + " in this scene");
        MethodInfo[] methods = target.GetType().GetMethods().Where(m => m.Name == typeMethod[1]).ToArray();
        // An exact count match wins. Failing that, a method taking one GameObject is used, so
        // Type.Method with no argument passes the component's own object.
        MethodInfo method = methods.FirstOrDefault(m => m.GetParameters().Length == w.Length - 1)
            ?? methods.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(GameObject))
            ?? throw new ArgumentException("no method " + w[0] + " taking " + (w.Length - 1) + " argument(s)");
        // Only w[1] is ever read: each parameter gets either the named object or w[1] converted to
        // its type, e.g. 0.5 to a float.
        object[] args = method.GetParameters().Select(p => p.ParameterType == typeof(GameObject)
            ? (w.Length > 1 ? Find(w[1]) : target.gameObject)
            : Convert.ChangeType(w[1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(target, args);
    }

    static void Show(GameObject go, string indent)
    {
        // An inactive object is skipped along with its whole subtree, because the return comes
        // before the loop over children.
        if (!go.activeSelf) return;
        string line = indent + go.name;
        foreach (Component c in go.components)
        {
            if (c is Text text) line += " text=\"" + text.text + "\" " + text.color;
            if (c is Image image) line += " fill=" + image.fillAmount.ToString("0.##");
            if (c is Slider slider) line += " value=" + slider.value;
            if (c is AudioSource audio) line += " clip=" + (audio.clip ? audio.clip.name : "none") + " volume=" + audio.volume;
            if (c is MeshRenderer renderer && !renderer.enabled) line += " (hidden)";
            if (c is Animation animation) line += animation.isPlaying ? " playing" + string.Concat(animation.states.Select(s => " " + s.Key + " speed=" + s.Value.speed + " time=" + s.Value.time)) : "";
        }
        Vector3 p = go.transform.position, r = go.transform.rotation.eulerAngles;
        // Position and rotation are added only when some part is non-zero, so objects at the
        // origin stay on one short line.
        if (p.x != 0 || p.y != 0 || p.z != 0) line += " at " + p;
        if (r.x != 0 || r.y != 0 || r.z != 0) line += " turned " + r;
        Console.WriteLine(line);
        foreach (Transform child in go.transform.children.ToList())
            Show(child.gameObject, indent + "  ");
    }
}

// The player: does Unity's part for the scripts. It builds the scenes, runs the frames and takes typed
// commands from standard input: type, click, wait, show and get (see README.md).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
    public static void Main(string[] args)
    {
        // Reads flag and value pairs. Stopping at i + 1 < args.Length keeps a final flag with no
        // value from reading past the end, and any other argument is passed over.
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "-screen-width") Screen.width = int.Parse(args[i + 1]);
            if (args[i] == "-screen-height") Screen.height = int.Parse(args[i + 1]);
        }
        Start();
        string line;
        // Each line gets one command and then one frame, so a scene change it asks for happens
        // before the next line is read. A failure is printed, with the inner exception used when
        // there is one, since reflection's calls wrap errors, and reading goes on.
        while ((line = Console.ReadLine()) != null)
        {
            try { Do(line); }
            catch (Exception e) { Engine.Report(e.InnerException ?? e); }
            Engine.Frame();
        }
    }

    public static void Start()
    {
        Engine.Builder = Scenes.Build;
        Engine.Load(Scenes.First);
    }

    public static void Do(string line)
    {
        // Three parts at most, so the last keeps its spaces: "type key a b" sets the text to "a
        // b".
        var w = line.Split(' ', 3);
        if (w[0] == "type")
            Find(w[1]).GetComponent<InputField>().text = w.Length > 2 ? w[2] : "";
        else if (w[0] == "click")
            Click(Find(w[1]), w[2].Split(' '));
        else if (w[0] == "wait")
            Engine.Run(float.Parse(w[1]));
        else if (w[0] == "show")
        {
            Console.WriteLine("scene " + Engine.Scene);
            foreach (var g in Engine.Objects.Where(g => g.transform.parent == null)) Show(g, "  ");
        }
        else if (w[0] == "get")
        {
            var g = Find(w[1]);
            // The object itself is tried before its components, and the first non-null field or
            // property of that name is printed, so a member that holds null counts as missing.
            foreach (object o in g.GetComponents<Component>().Prepend<object>(g))
            {
                var value = o.GetType().GetField(w[2])?.GetValue(o) ?? o.GetType().GetProperty(w[2])?.GetValue(o);
                if (value != null) { Console.WriteLine(w[1] + " " + w[2] + " " + value); return; }
            }
            throw new Exception("no member " + w[2]);
        }
        else if (line.Trim() != "")
            throw new Exception("unknown command " + w[0]);
    }

    // As a Button's On Click does; a pointer method gets a PointerEventData.
    static void Click(GameObject g, string[] call)
    {
        foreach (var c in g.GetComponents<MonoBehaviour>())
        {
            var method = c.GetType().GetMethod(call[0]);
            if (method == null) continue;
            // An int parameter takes the parsed call[1] and any other type a new PointerEventData,
            // so "Change 1" becomes Change(1). A method with no parameters needs no argument.
            var args = method.GetParameters().Select(p => p.ParameterType == typeof(int) ? int.Parse(call[1]) : (object)new PointerEventData());
            method.Invoke(c, args.ToArray());
            return;
        }
        throw new Exception("no method " + call[0]);
    }

    static void Show(GameObject g, string indent)
    {
        // An inactive object hides its whole subtree, even children that are active themselves.
        if (!g.activeSelf) return;
        var text = g.GetComponent<Text>()?.text ?? g.GetComponent<InputField>()?.text;
        Console.WriteLine(indent + g.name + (text == null ? "" : ": " + text));
        foreach (Transform k in g.transform) Show(k.gameObject, indent + "  ");
    }

    // By name, or Parent/name.
    public static GameObject Find(string name) =>
        Engine.Objects.FirstOrDefault(g => g.name == name || g.transform.parent?.gameObject.name + "/" + g.name == name) ?? throw new Exception("no object " + name);
}

// The host's part: loads level 3 (car select) or 5 (race), runs the frame loop on commands read one a
// line from standard input, and follows Application.LoadLevel between the two levels.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
    /// <summary>Loads a level of this code; any other level ends the run with a line saying so.</summary>
    public static bool Load(int level)
    {
        Action build = level == 3 ? Scenes.CarSelect : level == 5 ? Scenes.Race : (Action)null;
        if (build == null)
        {
            Console.WriteLine("level " + level + " (the main menu) is not in this code: the run ends");
            return false;
        }
        Console.WriteLine("loading level " + level);
        Engine.LoadScene(build);
        return true;
    }

    /// <summary>Loads the level that LoadLevel asked for, if any; false when the run ends.</summary>
    public static bool Follow()
    {
        int level = Engine.TakeRequestedLevel();
        return level < 0 || Load(level);
    }

    public static bool Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.Step();
            if (!Follow()) return false;
        }
        return true;
    }

    /// <summary>What a UI button or a click does: SendMessage to that object.</summary>
    public static bool Send(string path, string message, string arg = null)
    {
        GameObject go = Engine.FindAny(path);
        if (go == null) Console.WriteLine(path + ": no such object");
        else if (arg == null) go.SendMessage(message);
        else go.SendMessage(message, arg);
        return Follow();
    }

    /// <summary>The object's active state and position, and the public fields of its scripts.</summary>
    public static string Show(string path)
    {
        GameObject go = Engine.FindAny(path);
        if (go == null) return path + ": no such object";
        StringBuilder text = new StringBuilder();
        text.AppendLine(path + " active=" + go.activeSelf + " position=" + go.transform.position);
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            foreach (FieldInfo f in script.GetType().GetFields(flags).Where(f => !f.IsLiteral))
            {
                text.AppendLine("  " + script.GetType().Name + "." + f.Name + " = " + Format(f.GetValue(f.IsStatic ? null : script)));
            }
        }
        return text.ToString().TrimEnd();
    }

    static string Format(object value)
    {
        if (value is UILabel label) return label == null ? "null" : "\"" + label.text + "\"";
        if (value is UnityEngine.Object o) return o == null ? "null" : o.name;
        if (value is float f) return f.ToString("0.###");
        if (value is IEnumerable list && !(value is string)) return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        return value == null ? "null" : value.ToString();
    }
}

public static class Program
{
    const string Usage = "commands: frames N | press KEY | release KEY | send OBJECT MESSAGE [ARG] | show OBJECT";

    public static int Main(string[] args)
    {
        int level;
        if (args.Length != 1 || !int.TryParse(args[0], out level))
        {
            Console.WriteLine("usage: dotnet run --project example -- LEVEL   (3 car select, 5 race)");
            return 2;
        }
        if (!Host.Load(level)) return 0;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            bool goOn = true;
            KeyCode key;
            int n;
            if (w[0] == "frames" && w.Length == 2 && int.TryParse(w[1], out n)) goOn = Host.Frames(n);
            else if (w[0] == "press" && w.Length == 2 && Enum.TryParse(w[1], out key)) Engine.PressKey(key);
            else if (w[0] == "release" && w.Length == 2 && Enum.TryParse(w[1], out key)) Engine.ReleaseKey(key);
            else if (w[0] == "send" && (w.Length == 3 || w.Length == 4)) goOn = Host.Send(w[1], w[2], w.Length == 4 ? w[3] : null);
            else if (w[0] == "show" && w.Length == 2) Console.WriteLine(Host.Show(w[1]));
            else Console.WriteLine(Usage);
            if (!goOn) return 0;
        }
        return 0;
    }
}

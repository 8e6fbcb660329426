using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: loads the scene, reads the player's commands from a file or standard input, one
/// a line, and quits at the end, which writes PlayerPrefs.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Host.Open(Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"));
        Scene.Load();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Split('#')[0].Trim();
            if (line.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            try
            {
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        Host.Quit();
        return 0;
    }

    /// <summary>
    /// wait S | click NAME | hide NAME | call Type.Method args… | show
    /// </summary>
    public static void Run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                Host.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "click":
            case "hide":
                GameObject target = Host.Live().FirstOrDefault(go => go.name == words[1]);
                if (target == null)
                {
                    throw new ArgumentException("no active object " + words[1]);
                }
                if (words[0] == "click")
                {
                    target.SendMessage("OnClick");
                }
                else
                {
                    // What a close button wired in the inspector does.
                    target.SetActive(false);
                }
                break;
            case "call":
                object result = Call(words[1], words.Skip(2).ToArray());
                if (result != null)
                {
                    Console.WriteLine(result);
                }
                break;
            case "show":
                Show();
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    /// <summary>
    /// What a button wired in the inspector does: calls a public method on the scene's component of
    /// that type, its arguments read by the method's parameter types.
    /// </summary>
    static object Call(string target, string[] args)
    {
        string[] parts = target.Split('.');
        MonoBehaviour component = Host.Find(parts[0]);
        if (component == null)
        {
            throw new ArgumentException("no component " + parts[0]);
        }
        MethodInfo method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == args.Length);
        if (method == null)
        {
            throw new ArgumentException(parts[0] + " has no method " + parts[1] + " with " + args.Length + " arguments");
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[args.Length];
        for (int i = 0; i < args.Length; i++)
        {
            Type type = parameters[i].ParameterType;
            values[i] = type.IsEnum ? Enum.Parse(type, args[i]) : Convert.ChangeType(args[i], type, System.Globalization.CultureInfo.InvariantCulture);
        }
        try
        {
            return method.Invoke(component, values);
        }
        catch (TargetInvocationException e)
        {
            throw e.InnerException;
        }
    }

    /// <summary>
    /// The screen as text: each active label with text, whether the cars' wheels turn, then the
    /// tap sprites and coins on screen, and the active panels and popups.
    /// </summary>
    static void Show()
    {
        List<string> panels = new List<string>();
        List<string> effects = new List<string>();
        foreach (GameObject go in Host.Live())
        {
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && label.text.Length > 0)
            {
                Console.WriteLine(go.name + ": " + label.text);
            }
            Wheels wheels = go.GetComponent<Wheels>();
            if (wheels != null)
            {
                Console.WriteLine(go.transform.parent.name + " wheels: " + (wheels.wheels[0].enabled ? "turning" : "still"));
            }
            if (go.GetComponent<TapAnimation>() != null || go.GetComponent<CoinJump>() != null)
            {
                effects.Add(go.name);
            }
            if (go.name.Contains("Panel") || go.name.Contains("Popup") || go.name.Contains("Menu") || go.name.EndsWith("Tab"))
            {
                panels.Add(go.name);
            }
        }
        Console.WriteLine("effects: " + string.Join(", ", effects));
        Console.WriteLine("panels: " + string.Join(", ", panels));
    }
}

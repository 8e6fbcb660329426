using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the start's scene: a new game from cleared PlayerPrefs, restarts that keep them, the start's
/// commands, and the log.
/// </summary>
public static class Play
{
    static StringWriter log;

    public static void NewGame()
    {
        PlayerPrefs.DeleteAll();
        Restart();
    }

    public static void Restart()
    {
        log = new StringWriter();
        Console.SetOut(log);
        Scene.Load();
    }

    public static void Wait(float seconds)
    {
        Host.Run(seconds);
    }

    /// <summary>
    /// Runs frames until the condition holds, at most the seconds given.
    /// </summary>
    public static void WaitFor(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++)
        {
            Host.Frame();
        }
        Assert.True(condition());
    }

    /// <summary>
    /// A line of the start's command language, e.g. "click TapUpgrade".
    /// </summary>
    public static void Do(string command)
    {
        Program.Run(command.Split(' '));
    }

    public static string Log()
    {
        return log.ToString();
    }

    public static int Count(string text)
    {
        return (Log().Length - Log().Replace(text, "").Length) / text.Length;
    }

    /// <summary>
    /// The name of the car model that a car of the track carries.
    /// </summary>
    public static string Car(CarJumping car)
    {
        return car.transform.GetChild(car.transform.childCount - 1).gameObject.name;
    }

    public static GameObject Find(string name)
    {
        return Host.Live().FirstOrDefault(go => go.name == name);
    }

    public static T Field<T>(object target, string name)
    {
        return (T)FieldOf(target.GetType(), name).GetValue(target);
    }

    public static void SetField(object target, string name, object value)
    {
        FieldOf(target.GetType(), name).SetValue(target, value);
    }

    static FieldInfo FieldOf(Type type, string name)
    {
        FieldInfo f = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return f ?? FieldOf(type.BaseType, name);
    }

    public static string Text(string labelName)
    {
        return Find(labelName).GetComponent<UILabel>().text;
    }

    /// <summary>
    /// Leaves the tutorial and the intro comic, as a player's first minute does.
    /// </summary>
    public static void SkipTutorial()
    {
        Do("call GameController.EndTutorial");
        Do("call UIController.ShowTutorial false");
        Do("call UIController.EndComic");
    }
}

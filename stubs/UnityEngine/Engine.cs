// Stand-ins for Unity's small engine classes: Time, Debug, Screen, SleepTimeout, Application, the
// assets (Sprite, Texture, AudioClip, ScriptableObject), AudioSource with no sound device behind it,
// the coroutine waits and the inspector attributes.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Time moves only when the host's frame calls Advance with its fixed step, so even
    /// realtimeSinceStartup counts simulated rather than wall-clock seconds; Screen.sleepTimeout is
    /// a plain field with no effect, and isPlaying is always true.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }

        internal static void Restart()
        {
            timeScale = 1;
            deltaTime = 0;
            unscaledDeltaTime = 0;
            time = 0;
            realtimeSinceStartup = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class Application
    {
        public static bool isPlaying
        {
            get { return true; }
        }
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// No sound device: playing a clip writes its name to the log, unless the source is muted.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;

        public void Play()
        {
            if (!mute)
            {
                Debug.Log("[sound] " + clip.name);
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }
}

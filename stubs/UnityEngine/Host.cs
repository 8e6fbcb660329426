// Stand-in for the part of Unity's engine that runs scripts: the scene's objects, the player loop
// (Awake, OnEnable, Start, FixedUpdate, Update, coroutines, OnDisable, OnDestroy), Instantiate's copy
// and Destroy. The host program (start/) builds the scene, loads it and runs frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Scripts run only as the host program drives them: LoadScene marks active roots live and
    /// wakes their behaviours, and each Frame advances the clock one fixed step, sends Start,
    /// FixedUpdate and Update, then resumes coroutines and carries out due destroys. Unlike Unity's
    /// loop, FixedUpdate runs exactly once per frame at that same step, LateUpdate and rendering
    /// never happen, and Refresh alone decides when an object goes live or stops.
    /// </summary>
    public static class Host
    {
        public const float FrameTime = 1f / 60f;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Routine> routines = new List<Routine>();
        static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static Dictionary<Type, FieldInfo[]> fieldsOf = new Dictionary<Type, FieldInfo[]>();
        static bool loaded;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float at;
            public bool realtime;
            public bool endOfFrame;
            public int frame;
        }

        /// <summary>
        /// Reads the saved PlayerPrefs from the file, as Unity does when the player starts.
        /// </summary>
        public static void Open(string prefsPath)
        {
            PlayerPrefs.Read(prefsPath);
        }

        /// <summary>
        /// Writes PlayerPrefs back to their file, as Unity does when the player quits.
        /// </summary>
        public static void Quit()
        {
            PlayerPrefs.Write();
        }

        /// <summary>
        /// Marks an object and its children as an asset (a prefab): it stays out of the scene loop.
        /// </summary>
        public static void Asset(GameObject go)
        {
            go.asset = true;
            for (int i = 0; i < go.transform.childCount; i++)
            {
                Asset(go.transform.GetChild(i).gameObject);
            }
        }

        public static void AddResource(string path, Object asset)
        {
            if (asset is GameObject go)
            {
                Asset(go);
            }
            Resources.assets[path] = asset;
        }

        /// <summary>
        /// Wakes every active object of the scene, in the order they were made, then raises
        /// SceneManager.sceneLoaded.
        /// </summary>
        public static void LoadScene()
        {
            foreach (MonoBehaviour b in behaviours)
            {
                FillEmptyLists(b);
            }
            loaded = true;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    Refresh(go);
                }
            }
            SceneManagement.SceneManager.RaiseLoaded();
        }

        /// <summary>
        /// Unity's loader leaves no serialized array or list null: each one left unset is made empty.
        /// </summary>
        static void FillEmptyLists(MonoBehaviour b)
        {
            foreach (FieldInfo f in FieldsOf(b.GetType()))
            {
                bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                if (serialized && f.GetValue(b) == null && (f.FieldType.IsArray || typeof(IList).IsAssignableFrom(f.FieldType)))
                {
                    f.SetValue(b, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
                }
            }
        }

        /// <summary>
        /// Unloads the scene: every object is destroyed, the assets and the clock are cleared.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            doomed.Clear();
            Resources.assets.Clear();
            loaded = false;
            frame = 0;
            Time.Restart();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frame++;
            Time.Advance(FrameTime);
            MonoBehaviour[] list = behaviours.ToArray();
            foreach (MonoBehaviour b in list)
            {
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in list)
            {
                if (Runs(b) && b.started)
                {
                    Call(b, "FixedUpdate");
                }
            }
            foreach (MonoBehaviour b in list)
            {
                if (Runs(b) && b.started)
                {
                    Call(b, "Update");
                }
            }
            StepRoutines(false);
            StepRoutines(true);
            foreach (KeyValuePair<Object, float> d in doomed.ToArray())
            {
                if (d.Value <= Time.time)
                {
                    doomed.Remove(d);
                    DestroyNow(d.Key);
                }
            }
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.gameObject.live && b.enabled;
        }

        /// <summary>
        /// The live scene objects, in the order they were made.
        /// </summary>
        public static IEnumerable<GameObject> Live()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.live)
                {
                    yield return go;
                }
            }
        }

        /// <summary>
        /// The scene's component of the type named, a live one first.
        /// </summary>
        public static MonoBehaviour Find(string typeName)
        {
            MonoBehaviour found = null;
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.GetType().Name == typeName && !b.gameObject.asset)
                {
                    if (b.gameObject.live)
                    {
                        return b;
                    }
                    found = found ?? b;
                }
            }
            return found;
        }

        internal static void Refresh(GameObject go)
        {
            if (!loaded || go == null)
            {
                return;
            }
            bool shouldLive = !go.asset && !go.destroyed && go.activeInHierarchy;
            if (shouldLive && !go.live)
            {
                go.live = true;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b && go.live)
                    {
                        Wake(b);
                    }
                }
            }
            else if (!shouldLive && go.live)
            {
                go.live = false;
                routines.RemoveAll(r => r.owner.gameObject == go);
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b && b.enabled)
                    {
                        Call(b, "OnDisable");
                    }
                }
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                Refresh(go.transform.GetChild(i).gameObject);
            }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && b.gameObject.live)
            {
                Call(b, "OnEnable");
            }
        }

        /// <summary>
        /// Sends a message: calls the method of that name, public or private, with no parameters.
        /// </summary>
        internal static void Call(MonoBehaviour b, string message)
        {
            string key = b.GetType().FullName + "." + message;
            if (!messages.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[key] = m;
            }
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Invoke(b, null);
                if (result is IEnumerator e)
                {
                    StartCoroutine(b, e);
                }
            }
            catch (TargetInvocationException ex)
            {
                // An exception from a script leaves Frame or LoadScene at once and skips the
                // remaining behaviours, whereas Unity logs the exception and goes on with the next
                // script.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.live)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            r.frame = frame;
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            object wait = r.body.Current;
            // Anything yielded other than these three waits resumes on the next frame, so a
            // yielded Coroutine or IEnumerator does not hold this routine until that one finishes,
            // unlike Unity.
            r.endOfFrame = wait is WaitForEndOfFrame;
            r.realtime = wait is WaitForSecondsRealtime;
            r.at = float.MinValue;
            if (wait is WaitForSeconds w)
            {
                r.at = Time.time + w.seconds;
            }
            else if (wait is WaitForSecondsRealtime rw)
            {
                r.at = Time.realtimeSinceStartup + rw.seconds;
            }
        }

        static void StepRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r) || r.endOfFrame != endOfFrame || (!endOfFrame && r.frame == frame))
                {
                    continue;
                }
                if (r.owner.destroyed || !r.owner.gameObject.live)
                {
                    routines.Remove(r);
                }
                else if ((r.realtime ? Time.realtimeSinceStartup : Time.time) >= r.at)
                {
                    Step(r);
                }
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null)
            {
                doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.gameObject.live && b.enabled)
                    {
                        Call(b, "OnDisable");
                    }
                    if (b.awoken)
                    {
                        Call(b, "OnDestroy");
                    }
                    behaviours.Remove(b);
                    routines.RemoveAll(r => r.owner == b);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            GameObject go = (GameObject)obj;
            while (go.transform.childCount > 0)
            {
                DestroyNow(go.transform.GetChild(go.transform.childCount - 1).gameObject);
            }
            foreach (Component part in go.components.ToArray())
            {
                if (!(part is Transform))
                {
                    DestroyNow(part);
                }
            }
            go.live = false;
            go.destroyed = true;
            go.transform.Attach(null);
            go.transform.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>
        /// Instantiate's copy: the object with its children and components. Each copy gets its own
        /// arrays and lists, and references to objects inside the original point inside the copy.
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> copies = new List<GameObject>();
            CopyTree(original, map, copies);
            foreach (GameObject copy in copies)
            {
                foreach (Component c in copy.components)
                {
                    Remap(c, map);
                    if (c is MonoBehaviour b)
                    {
                        b.awoken = false;
                        b.started = false;
                        behaviours.Add(b);
                    }
                }
                objects.Add(copy);
            }
            GameObject root = (GameObject)map[original];
            root.name = original.name + "(Clone)";
            root.transform.Attach(parent);
            if (position.HasValue)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation.Value;
            }
            Refresh(root);
            return root;
        }

        static void CopyTree(GameObject original, Dictionary<Object, Object> map, List<GameObject> copies)
        {
            GameObject copy = new GameObject(original.name, true);
            copy.active = original.active;
            map[original] = copy;
            copies.Add(copy);
            foreach (Component c in original.components)
            {
                Component cc = (Component)c.RawCopy();
                map[c] = cc;
                copy.components.Add(cc);
            }
            copy.transform = (Transform)map[original.transform];
            for (int i = 0; i < original.transform.childCount; i++)
            {
                CopyTree(original.transform.GetChild(i).gameObject, map, copies);
            }
        }

        static void Remap(object c, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in FieldsOf(c.GetType()))
            {
                object value = f.GetValue(c);
                Type type = value == null ? null : value.GetType();
                if (value is Object o && map.TryGetValue(o, out Object mapped))
                {
                    f.SetValue(c, mapped);
                }
                else if (value is Array a)
                {
                    Array copy = (Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++)
                    {
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m))
                        {
                            copy.SetValue(m, i);
                        }
                    }
                    f.SetValue(c, copy);
                }
                else if (value is IList list && value.GetType().IsGenericType)
                {
                    IList copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object e in list)
                    {
                        copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                    }
                    f.SetValue(c, copy);
                }
                else if (type != null && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
                {
                    object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
                    Remap(copy, map);
                    f.SetValue(c, copy);
                }
            }
        }

        static FieldInfo[] FieldsOf(Type type)
        {
            if (!fieldsOf.TryGetValue(type, out FieldInfo[] fields))
            {
                List<FieldInfo> all = new List<FieldInfo>();
                for (Type t = type; t != typeof(object); t = t.BaseType)
                {
                    all.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                }
                fields = all.ToArray();
                fieldsOf[type] = fields;
            }
            return fields;
        }
    }
}

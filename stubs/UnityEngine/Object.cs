// Stand-in for Unity's UnityEngine.Object: names, Unity's null rules (a destroyed object equals null
// and converts to false), Instantiate, Destroy and DontDestroyOnLoad.
namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal Object RawCopy()
        {
            return (Object)MemberwiseClone();
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Host.Clone(original, parent, null, null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Host.Clone(original, parent, position, rotation);
        }

        public static void Destroy(Object obj, float t = 0)
        {
            Host.Destroy(obj, t);
        }

        /// <summary>
        /// The body is empty in this stub. Unity's version marks the object so that it survives the
        /// next scene load.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }
}

// Stands in for Unity's Android JNI bridge (AndroidJavaClass/AndroidJavaObject/AndroidJNI): Java classes are C# types, calls dispatch by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Maps Java class names to C# types and dispatches calls by reflection. A method is matched by
    /// name and argument count only, and arguments are converted with the invariant culture. Field
    /// and property names match case-insensitively, unlike Java. An exception thrown by the called
    /// method comes back wrapped in AndroidJavaException.
    /// </summary>
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message, Exception inner = null) : base(message, inner) { }
    }

    public static class AndroidJNI
    {
        /// <summary>
        /// Always returns 0 without attaching anything.
        /// </summary>
        public static int AttachCurrentThread() { return 0; }
    }

    public class AndroidJavaObject : IDisposable
    {
        // Java class name -> the C# type standing in for it.
        static readonly Dictionary<string, Type> s_classes = new Dictionary<string, Type> {
            { "com.unity3d.player.UnityPlayer", typeof(Android.UnityPlayer) },
        };
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase;

        protected object m_target;   // null for a class (static access only)
        protected Type m_type;

        protected AndroidJavaObject() { }

        internal static AndroidJavaObject Wrap(object target)
        {
            return target == null ? null : new AndroidJavaObject { m_target = target, m_type = target.GetType() };
        }

        protected static Type ResolveClass(string className)
        {
            Type t;
            if (className == null || !s_classes.TryGetValue(className.Replace('/', '.'), out t))
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
            return t;
        }

        public void Call(string methodName, params object[] args) { Invoke(m_target, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return ToResult<T>(Invoke(m_target, methodName, args)); }
        public T GetStatic<T>(string fieldName) { return ToResult<T>(Access(null, fieldName)); }

        /// <summary>
        /// Does nothing here, while Unity's Dispose releases the Java reference.
        /// </summary>
        public void Dispose() { }

        object Invoke(object target, string name, object[] args)
        {
            args = args ?? new object[] { null };   // Call("x", null) passes one null argument
            var flags = Any | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            var m = m_type.GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length)
                ?? throw new AndroidJavaException("java.lang.NoSuchMethodError: no method with name='" + name + "' and " + args.Length + " arguments in " + m_type.Name);
            try { return m.Invoke(target, ConvertArgs(m.GetParameters(), args)); }
            catch (TargetInvocationException e) { throw new AndroidJavaException(e.InnerException.GetType().Name + ": " + e.InnerException.Message, e.InnerException); }
        }

        object Access(object target, string name)
        {
            var flags = Any | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            var f = m_type.GetField(name, flags);
            if (f != null) return f.GetValue(target);
            var p = m_type.GetProperty(name, flags);
            if (p == null) throw new AndroidJavaException("java.lang.NoSuchFieldError: " + name + " in " + m_type.Name);
            return p.GetValue(target);
        }

        static object[] ConvertArgs(ParameterInfo[] ps, object[] args)
        {
            var r = new object[args.Length];
            for (int i = 0; i < args.Length; i++) r[i] = ConvertArg(args[i], ps[i].ParameterType);
            return r;
        }

        static object ConvertArg(object a, Type t)
        {
            if (a is AndroidJavaObject j) a = j.m_target;
            if (a == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(a)) return a;
            if (t == typeof(string)) return a.ToString();
            return Convert.ChangeType(a, t, System.Globalization.CultureInfo.InvariantCulture);
        }

        static T ToResult<T>(object r)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)(r as AndroidJavaObject ?? Wrap(r));
            if (r == null) return default(T);
            if (r is T t) return t;
            return (T)ConvertArg(r, typeof(T));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { m_type = ResolveClass(className); }
    }
}

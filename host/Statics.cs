// A new start of the player is a new process: the game's static fields begin from their
// initial values. Start() in the same process (tests, a restart) puts them back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Host
{
	static class Statics
	{
		static List<KeyValuePair<FieldInfo, object>> initial;

		public static void Restore()
		{
			if (initial == null)
			{
				initial = new List<KeyValuePair<FieldInfo, object>>();
				foreach (Type t in typeof(LevelManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral) initial.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
				return;
			}
			foreach (var s in initial)
			{
				if (!s.Key.IsInitOnly) s.Key.SetValue(null, Copy(s.Value));
				else if (s.Value is IList list && s.Key.GetValue(null) is IList now && !now.IsFixedSize) { now.Clear(); foreach (object o in list) now.Add(o); }
				else if (s.Value is IDictionary dict && s.Key.GetValue(null) is IDictionary nowDict) { nowDict.Clear(); foreach (DictionaryEntry e in dict) nowDict.Add(e.Key, e.Value); }
			}
		}

		// Collections are copied so that the game's changes do not reach the initial values.
		static object Copy(object v)
		{
			if (v is Array a) return a.Clone();
			if (v is ICollection && v.GetType().IsGenericType)
			{
				try { return Activator.CreateInstance(v.GetType(), v); } catch (MissingMethodException) { }
			}
			return v;
		}
	}
}

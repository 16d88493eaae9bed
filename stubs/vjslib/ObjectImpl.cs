// Stands in for the J# runtime (vjslib): java.lang.Object's clone and toString.
using System;
using System.Reflection;

namespace com.ms.vjsharp.lang
{
	public class ObjectImpl
	{
		/// <summary>A shallow copy of o, as Java's Object.clone makes.</summary>
		public static object clone(object o)
		{
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
		}

		/// <summary>Java's Object.toString form: the full class name, '@', the hash code in hex.</summary>
		public static string jloToString(object o)
		{
			return o.GetType().FullName + "@" + o.GetHashCode().ToString("x");
		}
	}
}

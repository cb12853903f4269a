// Stand-in for the Unity engine's Java bridge (AndroidJavaClass, AndroidJavaObject): a Java class
// name resolves to the C# stand-in type of the same full name, else of the same simple name (the
// last dotted part); calls and static reads reach that type by reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal object target;
		internal Type type;

		internal AndroidJavaObject(object target) { this.target = target; type = target.GetType(); }

		protected AndroidJavaObject(Type type) { this.type = type; }

		public AndroidJavaObject(string className, params object[] args)
		{
			type = Resolve(className);
			target = Activator.CreateInstance(type, args.Select(Unwrap).ToArray());
		}

		internal static Type Resolve(string className)
		{
			string simple = className.Substring(className.LastIndexOf('.') + 1);
			Type[] types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } }).ToArray();
			Type found = types.FirstOrDefault(t => t.FullName == className) ?? types.FirstOrDefault(t => t.Name == simple && t.Namespace != null && !t.Namespace.StartsWith("System") && !t.Namespace.StartsWith("Microsoft"));
			if (found == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
			return found;
		}

		static object Unwrap(object o) { return o is AndroidJavaObject j ? j.target : o; }

		object Invoke(string methodName, object[] args)
		{
			object[] plain = (args ?? new object[0]).Select(Unwrap).ToArray();
			// Takes the first public method with this name and argument count, whatever the
			// argument types, and finds static methods as well; Unity's Call matches the Java
			// signature built from the arguments and reaches only instance methods, leaving static
			// ones to CallStatic.
			MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
				.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == plain.Length);
			if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + methodName);
			return m.Invoke(m.IsStatic ? null : target, plain);
		}

		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

		public T Call<T>(string methodName, params object[] args) { return Convert<T>(Invoke(methodName, args)); }

		public T GetStatic<T>(string fieldName)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.Static;
			FieldInfo f = type.GetField(fieldName, flags);
			object value = f != null ? f.GetValue(null) : type.GetProperty(fieldName, flags).GetValue(null);
			return Convert<T>(value);
		}

		static T Convert<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject) && value != null && !(value is AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(value);
			return (T)value;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(Resolve(className)) { }
	}
}

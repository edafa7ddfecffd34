// Stand-in for Xamarin.iOS: the ObjCRuntime namespace (binding attributes and the object runtime) as the project calls it.
using System;
using System.Collections.Generic;
using Foundation;

namespace ObjCRuntime
{
	[AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
	public sealed partial class BaseTypeAttribute : Attribute
	{
		public BaseTypeAttribute(Type baseType) { BaseType = baseType; }
		public Type BaseType { get; }
		public string Name { get; set; }
		public Type[] Delegates { get; set; }
		public string[] Events { get; set; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed partial class AbstractAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.All)]
	public sealed partial class StaticAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.All)]
	public sealed partial class BindAttribute : Attribute
	{
		public BindAttribute(string selector) { Selector = selector; }
		public string Selector { get; }
	}

	public enum ArgumentSemantic { None = -1, Assign = 0, Copy = 3, Retain = 1, Weak = Assign, Strong = Retain }

	/// <summary>Keeps the objects handed out by handle, so a handle leads back to its object.</summary>
	public static partial class Runtime
	{
		static readonly Dictionary<IntPtr, NSObject> objects = new Dictionary<IntPtr, NSObject>();
		static long next = 1;

		internal static IntPtr Register(NSObject obj)
		{
			lock (objects) {
				var handle = new IntPtr(next++);
				objects[handle] = obj;
				return handle;
			}
		}

		public static NSObject GetNSObject(IntPtr handle)
		{
			lock (objects)
				return objects.TryGetValue(handle, out var obj) ? obj : null;
		}
	}

	public partial class Selector
	{
		public Selector(string name) { Name = name; }
		public string Name { get; }
	}
}

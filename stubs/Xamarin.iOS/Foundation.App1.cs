// Stand-in for Xamarin.iOS: the Foundation members the app's job list, job detail, helper and home screens call
// (002). Nothing is archived: an NSCoder only carries the object being decoded from a nib.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Foundation
{
	/// <summary>The decoder a view or controller is created with when it comes from a nib.</summary>
	public partial class NSCoder : NSObject
	{
	}

	/// <summary>An unordered set of objects (the touches of an event).</summary>
	public partial class NSSet : NSObject
	{
		readonly HashSet<NSObject> items;

		public NSSet(params NSObject[] objs) { items = new HashSet<NSObject>(objs ?? new NSObject[0]); }

		public nuint Count => (nuint)items.Count;
		public NSObject AnyObject => items.FirstOrDefault();
		public T[] ToArray<T>() where T : NSObject => items.OfType<T>().ToArray();
	}

	/// <summary>Keeps a member from being removed by the linker; nothing to do here.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class PreserveAttribute : Attribute
	{
		public bool AllMembers;
		public bool Conditional;
	}
}

namespace Foundation
{
	public partial class NSDictionary
	{
		public static NSDictionary FromObjectAndKey(NSObject obj, NSObject key)
		{
			var dictionary = new NSDictionary();
			dictionary[key] = obj;
			return dictionary;
		}
	}
}

// Stand-in for Xamarin.iOS: Foundation's notification centre and notifications. Notifications reach their observers when posted.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Foundation
{
	public partial class NSNotification : NSObject
	{
		public NSNotification(string name, NSObject obj, NSDictionary userInfo) { Name = name; Object = obj; UserInfo = userInfo; }
		public string Name { get; }
		public NSObject Object { get; }
		public NSDictionary UserInfo { get; }
	}

	/// <summary>Keeps its observers; a posted notification reaches those of its name, on the posting thread.</summary>
	public partial class NSNotificationCenter : NSObject
	{
		public static NSNotificationCenter DefaultCenter { get; } = new NSNotificationCenter();

		readonly List<Observer> observers = new List<Observer>();

		sealed class Observer : NSObject
		{
			internal NSNotificationCenter Center;
			internal string Name;
			internal Action<NSNotification> Handler;
			protected override void Dispose(bool disposing) => Center.RemoveObserver(this);
		}

		public NSObject AddObserver(NSString aName, Action<NSNotification> notify)
		{
			var observer = new Observer { Center = this, Name = aName, Handler = notify };
			lock (observers) observers.Add(observer);
			return observer;
		}

		public void RemoveObserver(NSObject observer) { lock (observers) observers.Remove(observer as Observer); }

		public void PostNotificationName(string aName, NSObject anObject, NSDictionary aUserInfo)
		{
			List<Observer> targets;
			// An observer added with a null name gets only notifications posted with a null name
			// here; Foundation's centre gives such an observer every notification.
			lock (observers) targets = observers.Where(o => o.Name == aName).ToList();
			var notification = new NSNotification(aName, anObject, aUserInfo);
			foreach (var o in targets)
				o.Handler(notification);
		}
	}

	public partial class NSNotificationCenter
	{
		/// <summary>
		/// The name and object are ignored, so the observer is removed entirely; Foundation removes
		/// only the entries matching them.
		/// </summary>
		public void RemoveObserver(NSObject observer, NSString aName, NSObject anObject) => RemoveObserver(observer);

		/// <summary>An observer of the notifications of that name posted by fromObject only.</summary>
		public NSObject AddObserver(NSString aName, Action<NSNotification> notify, NSObject fromObject) =>
			AddObserver(aName, n => { if (fromObject == null || n.Object == fromObject) notify(n); });
	}

	public partial class NSNotificationCenter
	{
		public void PostNotificationName(string aName, NSObject anObject) => PostNotificationName(aName, anObject, null);
	}
}

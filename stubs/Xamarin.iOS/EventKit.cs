// Stand-in for Xamarin.iOS: EventKit and EventKitUI: the calendar store, events, alarms and the event editor. No calendar is kept
// on this machine: access is refused unless a run grants it (EKEventStore.AccessGranted, the console's `calendar grant`), and an
// event saved (the editor's Add) is kept in memory, printing one line.
using System;
using System.Collections.Generic;
using Foundation;

namespace EventKit
{
	public partial class EKEventStore : Foundation.NSObject
	{
	}

	public partial class EKEventStore
	{
		public static readonly NSString ChangedNotification = new NSString("EKEventStoreChangedNotification");

		/// <summary>Whether the user allows the app the calendar; refused unless set.</summary>
		public static bool AccessGranted { get; set; }

		public List<EKEvent> Events { get; } = new List<EKEvent>();

		public void RequestAccess(EKEntityType entityType, Action<bool, NSError> completion) => completion(AccessGranted, null);

		public bool Commit(out NSError error)
		{
			error = null;
			return true;
		}

		/// <summary>Keeps the event in the calendar (prints one line); refused without access.</summary>
		public bool SaveEvent(EKEvent theEvent, EKSpan span, out NSError error)
		{
			error = AccessGranted ? null : new NSError(new NSString("EKErrorDomain"), 29);
			if (error != null)
				return false;
			if (!Events.Contains(theEvent))
				Events.Add(theEvent);
			Console.WriteLine("[calendar] \"{0}\" {1:yyyy-MM-dd HH:mm} - {2:yyyy-MM-dd HH:mm}", theEvent.Title,
				theEvent.StartDate == null ? (DateTime?)null : ((DateTime)theEvent.StartDate).ToLocalTime(), theEvent.EndDate == null ? (DateTime?)null : ((DateTime)theEvent.EndDate).ToLocalTime());
			return true;
		}
	}

	public enum EKSpan { ThisEvent = 0, FutureEvents = 1 }

	public enum EKEntityType { Event = 0, Reminder = 1 }

	public partial class EKEvent : NSObject
	{
		public static EKEvent FromStore(EKEventStore eventStore) => new EKEvent { EventStore = eventStore };

		public EKEventStore EventStore { get; private set; }
		public string Title { get; set; }
		public NSDate StartDate { get; set; }
		public NSDate EndDate { get; set; }
		public EKAlarm[] Alarms { get; set; }
	}

	public partial class EKAlarm : NSObject
	{
		public static EKAlarm FromDate(NSDate date) => new EKAlarm { AbsoluteDate = date };

		public NSDate AbsoluteDate { get; set; }
	}
}

namespace EventKitUI
{
	public enum EKEventEditViewAction { Canceled = 0, Saved = 1, Deleted = 2 }

	public partial class EKEventEditViewController : UIKit.UINavigationController
	{
		public EventKit.EKEventStore EventStore { get; set; }
	}

	public partial class EKEventEditViewController
	{
		public EventKit.EKEvent Event { get; set; }

		/// <summary>Raised when the user saves, cancels or deletes in the editor.</summary>
		public event EventHandler<EKEventEditEventArgs> Completed;

		/// <summary>
		/// The editor's page with Cancel, and Add, which keeps the event in the store (as the user
		/// adding it would).
		/// </summary>
		public EKEventEditViewController()
		{
			var page = new EventPage { Title = "New Event" };
			page.NavigationItem.LeftBarButtonItem = page.cancelEventButton = new UIKit.UIBarButtonItem("Cancel", UIKit.UIBarButtonItemStyle.Plain,
				(sender, e) => Completed?.Invoke(this, new EKEventEditEventArgs(EKEventEditViewAction.Canceled)));
			page.NavigationItem.RightBarButtonItem = page.addEventButton = new UIKit.UIBarButtonItem("Add", UIKit.UIBarButtonItemStyle.Done, (sender, e) => {
				NSError error;
				Completed?.Invoke(this, new EKEventEditEventArgs(EventStore != null && EventStore.SaveEvent(Event, EventKit.EKSpan.ThisEvent, out error)
					? EKEventEditViewAction.Saved : EKEventEditViewAction.Canceled));
			});
			PushViewController(page, false);
		}

		/// <summary>The editor's page; its buttons are named on the screen (`tap addEventButton`).</summary>
		sealed class EventPage : UIKit.UIViewController
		{
			internal UIKit.UIBarButtonItem cancelEventButton, addEventButton;
		}
	}

	public partial class EKEventEditEventArgs : EventArgs
	{
		public EKEventEditEventArgs(EKEventEditViewAction action) { Action = action; }
		public EKEventEditViewAction Action { get; }
	}
}

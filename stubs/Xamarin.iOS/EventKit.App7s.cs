// Stand-in for Xamarin.iOS: EventKit/EventKitUI as the job detail screen names them (calendar store,
// event editor, the editor's completion). No calendar is kept on this machine.
using System;

namespace EventKit
{
	public partial class EKEventStore : Foundation.NSObject
	{
	}
}

namespace EventKitUI
{
	public enum EKEventEditViewAction { Canceled = 0, Saved = 1, Deleted = 2 }

	public partial class EKEventEditViewController : UIKit.UINavigationController
	{
		public EventKit.EKEventStore EventStore { get; set; }
	}

	public partial class EKEventEditEventArgs : EventArgs
	{
		public EKEventEditEventArgs(EKEventEditViewAction action) { Action = action; }
		public EKEventEditViewAction Action { get; }
	}
}

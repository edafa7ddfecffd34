// Stand-in for Xamarin.iOS: the UIKit members the login, home and bin screens of the app (002)
// call. Nothing is drawn; properties keep what is set.
using System;

namespace UIKit
{
	public partial class UIPopoverController
	{
		public UIColor BackgroundColor { get; set; }
	}
}

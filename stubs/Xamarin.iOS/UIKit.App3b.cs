// Stand-in for Xamarin.iOS: the UIKit members the 002 map screens (part 3b) call. Nothing is drawn.
using System;

namespace UIKit
{
	public partial class UIColor
	{
		public static UIColor Purple => new UIColor(0.5f, 0f, 0.5f, 1f);
	}
}

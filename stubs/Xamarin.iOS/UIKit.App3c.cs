// Stand-in for Xamarin.iOS: the UIKit members the app's map screens (002 Map/) call: a gesture recognizer
// keeps its state and the point of its last touch.
using CoreGraphics;

namespace UIKit
{
	public enum UIGestureRecognizerState { Possible, Began, Changed, Ended, Cancelled, Failed }

	public partial class UIGestureRecognizer
	{
		internal CGPoint touchLocation;

		public UIGestureRecognizerState State { get; set; }
		public bool CancelsTouchesInView { get; set; } = true;

		public CGPoint LocationInView(UIView view) => touchLocation;
	}

	public partial class UITapGestureRecognizer
	{
		/// <summary>A finished tap at a point of the recognizer's view: runs the action and targets.</summary>
		public void TapAt(CGPoint point)
		{
			touchLocation = point;
			State = UIGestureRecognizerState.Ended;
			SendTap();
		}
	}
}

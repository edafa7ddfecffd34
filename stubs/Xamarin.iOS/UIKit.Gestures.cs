// Stand-in for Xamarin.iOS: UIKit gesture recognizers. A recognizer keeps its state and the point of its last touch; Press or
// a caller runs its action, as a touch on the view would.
using System;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public partial class UIGestureRecognizer : NSObject
	{
		public UIView View { get; internal set; }
	}

	public partial class UIGestureRecognizer
	{
		internal CGPoint touchLocation;

		public UIGestureRecognizerState State { get; set; }
		public bool CancelsTouchesInView { get; set; } = true;

		public CGPoint LocationInView(UIView view) => touchLocation;
	}

	public partial class UIGestureRecognizer
	{
		Action targets;

		public nuint NumberOfTouchesRequired { get; set; } = 1;

		public void AddTarget(Action target) => targets += target;

		protected void RunTargets() => targets?.Invoke();
	}

	public enum UIGestureRecognizerState { Possible, Began, Changed, Ended, Cancelled, Failed }

	public partial class UITapGestureRecognizer : UIGestureRecognizer
	{
		readonly Action<UITapGestureRecognizer> action;
		public UITapGestureRecognizer(Action<UITapGestureRecognizer> action) { this.action = action; }

		/// <summary>Runs the action, as a tap on the view would.</summary>
		public void SendTap() => action?.Invoke(this);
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

	public partial class UITapGestureRecognizer
	{
		/// <summary>A recognizer whose taps run the targets added with AddTarget.</summary>
		public UITapGestureRecognizer() : this(r => r.RunTargets()) { }

		public nuint NumberOfTapsRequired { get; set; } = 1;
	}

	public partial class UILongPressGestureRecognizer : UIGestureRecognizer
	{
		readonly Action<UILongPressGestureRecognizer> action;
		public UILongPressGestureRecognizer(Action<UILongPressGestureRecognizer> action) { this.action = action; }


		public void Press()
		{
			State = UIGestureRecognizerState.Began;
			action?.Invoke(this);
		}
	}
}

// Stands in for UIKit's long-press gesture recognizer: Press runs its action, as a long press on the view would.
using System;

namespace UIKit
{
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

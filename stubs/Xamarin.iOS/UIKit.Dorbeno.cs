// Stand-in for Xamarin.iOS: the UIKit members the DORBENO screens call (segmented controls, switches, collection
// views). Nothing is drawn; properties keep what is set and controls raise their events when
// SendActionForControlEvents is called.
using System;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public partial class UIView
	{
		public virtual UIColor TintColor { get; set; }

		/// <summary>The size the text takes at the given width, wrapped onto as many lines as it needs.</summary>
		public CGSize StringSize(string text, UIFont font, nfloat forWidth, UILineBreakMode breakMode)
		{
			var size = UIStringDrawing.Measure(text, font);
			if (forWidth <= 0 || size.Width <= forWidth)
				return size;
			var lines = Math.Ceiling((double)(size.Width / forWidth));
			return new CGSize(forWidth, size.Height * lines);
		}
	}

	public partial class UIGestureRecognizer
	{
		Action targets;

		public nuint NumberOfTouchesRequired { get; set; } = 1;

		public void AddTarget(Action target) => targets += target;

		protected void RunTargets() => targets?.Invoke();
	}

	public partial class UITapGestureRecognizer
	{
		/// <summary>A recognizer whose taps run the targets added with AddTarget.</summary>
		public UITapGestureRecognizer() : this(r => r.RunTargets()) { }

		public nuint NumberOfTapsRequired { get; set; } = 1;
	}

	public partial class UITextField
	{
		public event EventHandler Ended { add => AddTarget(value, UIControlEvent.EditingDidEnd); remove => RemoveTarget(value, UIControlEvent.EditingDidEnd); }
	}

	public partial class UITextView
	{
		public event EventHandler Ended;

		/// <summary>Ending the edit raises Ended, as the keyboard going away would.</summary>
		public override bool EndEditing(bool force)
		{
			Ended?.Invoke(this, EventArgs.Empty);
			return true;
		}
	}

	public partial class UISegmentedControl : UIControl
	{
		public UISegmentedControl(IntPtr handle) { }
		public UISegmentedControl(CGRect frame) : base(frame) { }

	}

	public partial class UISwitch : UIControl
	{
		public UISwitch(IntPtr handle) { }
	}

	public partial class UICollectionViewSource : NSObject
	{
		public UICollectionViewSource() { }
	}

	public partial class UICollectionView : UIScrollView
	{
		public UICollectionView(IntPtr handle) { }
	}

	public partial class UICollectionViewCell : UIView
	{
	}
}

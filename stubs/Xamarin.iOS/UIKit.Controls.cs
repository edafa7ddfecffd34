// Stand-in for Xamarin.iOS: UIKit controls: buttons, text fields and text views, switches, segmented controls, sliders,
// steppers, date and other pickers, the refresh control, the search bar and the keyboard's notifications.
// Nothing is drawn; properties keep what is set; controls raise their events through SendActionForControlEvents,
// as a touch would.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public partial class UIControl : UIView
	{
		readonly Dictionary<UIControlEvent, EventHandler> handlers = new Dictionary<UIControlEvent, EventHandler>();

		public UIControl() { }
		public UIControl(CGRect frame) : base(frame) { }

		public virtual bool Enabled { get; set; } = true;
		public virtual bool Selected { get; set; }
		public virtual bool Highlighted { get; set; }

		public void AddTarget(EventHandler notification, UIControlEvent events)
		{
			foreach (UIControlEvent e in Enum.GetValues(typeof(UIControlEvent)))
				if (IsSingle(e) && (events & e) != 0)
					handlers[e] = (EventHandler)Delegate.Combine(handlers.TryGetValue(e, out var h) ? h : null, notification);
		}

		public void RemoveTarget(EventHandler notification, UIControlEvent events)
		{
			foreach (var e in handlers.Keys.ToList())
				if ((events & e) != 0)
					handlers[e] = (EventHandler)Delegate.Remove(handlers[e], notification);
		}

		static bool IsSingle(UIControlEvent e) { var v = (ulong)e; return v != 0 && (v & (v - 1)) == 0; }

		/// <summary>Raises the handlers of the given events, as a touch or an edit would.</summary>
		public virtual void SendActionForControlEvents(UIControlEvent events)
		{
			foreach (var e in handlers.Keys.Where(k => (events & k) != 0).OrderBy(k => k).ToList())
				handlers[e]?.Invoke(this, EventArgs.Empty);
		}

		public event EventHandler TouchUpInside { add => AddTarget(value, UIControlEvent.TouchUpInside); remove => RemoveTarget(value, UIControlEvent.TouchUpInside); }
		public event EventHandler TouchDown { add => AddTarget(value, UIControlEvent.TouchDown); remove => RemoveTarget(value, UIControlEvent.TouchDown); }
		public event EventHandler ValueChanged { add => AddTarget(value, UIControlEvent.ValueChanged); remove => RemoveTarget(value, UIControlEvent.ValueChanged); }
		public event EventHandler EditingChanged { add => AddTarget(value, UIControlEvent.EditingChanged); remove => RemoveTarget(value, UIControlEvent.EditingChanged); }
		public event EventHandler EditingDidBegin { add => AddTarget(value, UIControlEvent.EditingDidBegin); remove => RemoveTarget(value, UIControlEvent.EditingDidBegin); }
		public event EventHandler EditingDidEnd { add => AddTarget(value, UIControlEvent.EditingDidEnd); remove => RemoveTarget(value, UIControlEvent.EditingDidEnd); }
	}

	public partial class UIControl
	{
		public virtual UIControlState State =>
			(Highlighted ? UIControlState.Highlighted : 0) | (Enabled ? 0 : UIControlState.Disabled) | (Selected ? UIControlState.Selected : 0);
	}

	public partial class UIControl
	{
		public virtual UIControlContentHorizontalAlignment ContentHorizontalAlignment { get; set; }
		public event EventHandler TouchDownRepeat { add => AddTarget(value, UIControlEvent.TouchDownRepeat); remove => RemoveTarget(value, UIControlEvent.TouchDownRepeat); }
	}

	public partial class UIControl
	{
		public virtual UIControlContentVerticalAlignment ContentVerticalAlignment { get; set; }
	}

	[Flags]
	public enum UIControlEvent : ulong
	{
		TouchDown = 1 << 0, TouchDownRepeat = 1 << 1, TouchDragInside = 1 << 2, TouchDragOutside = 1 << 3,
		TouchDragEnter = 1 << 4, TouchDragExit = 1 << 5, TouchUpInside = 1 << 6, TouchUpOutside = 1 << 7,
		TouchCancel = 1 << 8, ValueChanged = 1 << 12, PrimaryActionTriggered = 1 << 13,
		EditingDidBegin = 1 << 16, EditingChanged = 1 << 17, EditingDidEnd = 1 << 18, EditingDidEndOnExit = 1 << 19,
		AllTouchEvents = 0x00000FFF, AllEditingEvents = 0x000F0000, AllEvents = 0xFFFFFFFF,
	}

	public enum UIControlState : ulong { Normal = 0, Highlighted = 1, Disabled = 2, Selected = 4, Application = 0x00FF0000, Reserved = 0xFF000000 }

	public enum UIControlContentHorizontalAlignment { Center, Left, Right, Fill, Leading, Trailing }

	public enum UIControlContentVerticalAlignment { Center, Top, Bottom, Fill }

	public partial class UIButton : UIControl
	{
		readonly Dictionary<UIControlState, string> titles = new Dictionary<UIControlState, string>();

		public UIButton() { }
		public UIButton(CGRect frame) : base(frame) { }

		public UILabel TitleLabel { get; } = new UILabel();
		/// <summary>
		/// Only Selected is looked at here; on iOS the current title follows the whole current
		/// state, highlighted and disabled included, before falling back to Normal.
		/// </summary>
		public string CurrentTitle => Title(Selected ? UIControlState.Selected : UIControlState.Normal) ?? Title(UIControlState.Normal);

		public void SetTitle(string title, UIControlState forState)
		{
			titles[forState] = title;
			// The label shows only the Normal title, even while the button is selected; on iOS the
			// label follows the title of the current state.
			if (forState == UIControlState.Normal) TitleLabel.Text = title;
		}

		public string Title(UIControlState state) => titles.TryGetValue(state, out var t) ? t : null;
	}

	public partial class UIButton
	{
		readonly Dictionary<UIControlState, UIImage> images = new Dictionary<UIControlState, UIImage>();

		public void SetImage(UIImage image, UIControlState forState) { images[forState] = image; if (forState == UIControlState.Normal) ImageView.Image = image; }
	}

	public partial class UIButton
	{
		/// <summary>The font of the title label.</summary>
		public UIFont Font
		{
			get { return TitleLabel.Font; }
			set { TitleLabel.Font = value; }
		}
	}

	public partial class UIButton
	{
		readonly Dictionary<UIControlState, UIColor> titleColors = new Dictionary<UIControlState, UIColor>();
		readonly Dictionary<UIControlState, UIImage> backgroundImages = new Dictionary<UIControlState, UIImage>();

		/// <summary>
		/// The handle is ignored, so no native button is wrapped, unlike Xamarin.iOS, where this
		/// constructor binds an existing native object.
		/// </summary>
		public UIButton(IntPtr handle) { }
		public UIButton(UIButtonType type) { ButtonType = type; }

		public UIButtonType ButtonType { get; }
		public UIImageView ImageView { get; } = new UIImageView();
		public virtual UIEdgeInsets ImageEdgeInsets { get; set; }
		public virtual UIEdgeInsets TitleEdgeInsets { get; set; }
		public virtual UIEdgeInsets ContentEdgeInsets { get; set; }

		public void SetTitleColor(UIColor color, UIControlState forState) { titleColors[forState] = color; if (forState == UIControlState.Normal) TitleLabel.TextColor = color; }
		public void SetBackgroundImage(UIImage image, UIControlState forState) => backgroundImages[forState] = image;
	}

	public enum UIButtonType { Custom, RoundedRect, DetailDisclosure, InfoLight, InfoDark, ContactAdd, System = RoundedRect }

	public partial class UIButtonEventArgs : EventArgs
	{
		public UIButtonEventArgs(nint buttonIndex) { ButtonIndex = buttonIndex; }
		public nint ButtonIndex { get; }
	}

	public partial class UITextField : UIControl
	{
		public UITextField() { }
		public UITextField(CGRect frame) : base(frame) { }
		public virtual string Text { get; set; } = "";
		public virtual string Placeholder { get; set; }
		public virtual UIColor TextColor { get; set; }
		public virtual UIFont Font { get; set; }
	}

	public partial class UITextField
	{
		public UITextFieldCondition ShouldBeginEditing { get; set; }
	}

	public partial class UITextField
	{
		public static readonly NSString TextDidEndEditingNotification = new NSString("UITextFieldTextDidEndEditingNotification");
		public static readonly NSString TextFieldTextDidChangeNotification = new NSString("UITextFieldTextDidChangeNotification");

		public NSObject WeakDelegate { get; set; }
	}

	public partial class UITextField
	{
		public UITextFieldDelegate Delegate { get; set; }
		public virtual UITextFieldViewMode ClearButtonMode { get; set; }
	}

	public partial class UITextField
	{
		public event EventHandler Ended { add => AddTarget(value, UIControlEvent.EditingDidEnd); remove => RemoveTarget(value, UIControlEvent.EditingDidEnd); }
	}

	public partial class UITextField
	{
		/// <summary>Asked when the return key is tapped.</summary>
		public UITextFieldCondition ShouldReturn { get; set; }
	}

	public partial class UITextField
	{
		/// <summary>Deletes the last character, as the keyboard's delete key would.</summary>
		public void DeleteBackward()
		{
			// Only the last character goes, whatever the cursor or selection, and neither is
			// ShouldChangeCharacters asked nor EditingChanged raised, as they are on iOS when the
			// keyboard's delete key is tapped.
			if (!string.IsNullOrEmpty(Text))
				Text = Text.Substring(0, Text.Length - 1);
		}
	}

	public partial class UITextField
	{
		public virtual UITextBorderStyle BorderStyle { get; set; }
		public virtual UIKeyboardType KeyboardType { get; set; }
		public virtual bool AdjustsFontSizeToFitWidth { get; set; }
		public UITextFieldChange ShouldChangeCharacters { get; set; }
	}

	public partial class UITextFieldDelegate : NSObject { }

	public partial class UITextFieldDelegate
	{
		public virtual void EditingStarted(UITextField textField) { }
		public virtual void EditingEnded(UITextField textField) { }
	}

	public delegate bool UITextFieldChange(UITextField textField, NSRange range, string replacementString);

	public delegate bool UITextFieldCondition(UITextField textField);

	public enum UITextFieldViewMode { Never, WhileEditing, UnlessEditing, Always }

	public enum UITextBorderStyle { None, Line, Bezel, RoundedRect }

	public partial class UITextView : UIView
	{
		public UITextView() { }
		public UITextView(CGRect frame) : base(frame) { }
		public virtual string Text { get; set; } = "";
		public virtual UIColor TextColor { get; set; }
		public virtual UIFont Font { get; set; }
		public virtual bool Editable { get; set; } = true;
	}

	public partial class UITextView
	{
		public event EventHandler Ended;

		/// <summary>Ending the edit raises Ended, as the keyboard going away would.</summary>
		public override bool EndEditing(bool force)
		{
			// Ended is raised on every call, editing or not, and nothing resigns first responder;
			// on iOS the view ends editing only if it was editing.
			Ended?.Invoke(this, EventArgs.Empty);
			return true;
		}
	}

	public static partial class UIKeyboard
	{
		/// <summary>The keyboard's end frame a keyboard notification carries, or an empty frame.</summary>
		public static CGRect FrameEndFromNotification(NSNotification notification)
		{
			var value = notification.UserInfo?[(NSObject)FrameEndUserInfoKey] as NSValue;
			return value == null ? CGRect.Empty : value.CGRectValue;
		}
	}

	public static partial class UIKeyboard
	{
		public static readonly NSString DidShowNotification = new NSString("UIKeyboardDidShowNotification");

		public static partial class Notifications
		{
			/// <summary>Calls the handler, with the notification's object as sender, each time the keyboard is about to hide.</summary>
			public static NSObject ObserveWillHide(EventHandler<UIKeyboardEventArgs> handler)
			{
				return NSNotificationCenter.DefaultCenter.AddObserver(WillHideNotification, n => handler(n.Object, new UIKeyboardEventArgs(n)));
			}
		}
	}

	public static partial class UIKeyboard
	{
		public static readonly NSString WillShowNotification = new NSString("UIKeyboardWillShowNotification");
		public static readonly NSString WillHideNotification = new NSString("UIKeyboardWillHideNotification");
		public static readonly NSString FrameEndUserInfoKey = new NSString("UIKeyboardFrameEndUserInfoKey");
		public static readonly NSString AnimationDurationUserInfoKey = new NSString("UIKeyboardAnimationDurationUserInfoKey");
		public static readonly NSString AnimationCurveUserInfoKey = new NSString("UIKeyboardAnimationCurveUserInfoKey");
	}

	public partial class UIKeyboardEventArgs : EventArgs
	{
		public UIKeyboardEventArgs(NSNotification notification) { Notification = notification; }
		public NSNotification Notification { get; }
	}

	public enum UIKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, Url, NumberPad, PhonePad, NamePhonePad, EmailAddress, DecimalPad }

	public partial class UISwitch : UIControl
	{
		public UISwitch() { }
		public UISwitch(CGRect frame) : base(frame) { }
		public bool On { get; set; }
		public void SetState(bool newState, bool animated) => On = newState;
	}

	public partial class UISwitch : UIControl
	{
		/// <summary>
		/// As with the other handle constructors, the handle is ignored and the switch starts off.
		/// </summary>
		public UISwitch(IntPtr handle) { }
	}

	public partial class UISegmentedControl : UIControl
	{
		readonly List<string> titles = new List<string>();

		public UISegmentedControl() { }
		public UISegmentedControl(params string[] strings) { titles.AddRange(strings); }

		public nint SelectedSegment { get; set; } = -1;
		public nint NumberOfSegments => titles.Count;

		public string TitleAt(nint segment) => titles[(int)segment];
		public void SetTitle(string title, nint segment) => titles[(int)segment] = title;
		public void InsertSegment(string title, nint pos, bool animated) => titles.Insert((int)pos, title);
		public void RemoveAllSegments() => titles.Clear();
	}

	public partial class UISegmentedControl : UIControl
	{
		public UISegmentedControl(IntPtr handle) { }
		public UISegmentedControl(CGRect frame) : base(frame) { }

	}

	public partial class UISegmentedControl : UIControl
	{
	}

	public partial class UISlider : UIControl
	{
		public UISlider() { }
		public UISlider(CGRect frame) : base(frame) { }
		/// <summary>
		/// Value is kept as set, even outside MinValue and MaxValue, and SetValue below likewise;
		/// UISlider on iOS clamps it into that range.
		/// </summary>
		public float Value { get; set; }
		public float MinValue { get; set; }
		public float MaxValue { get; set; } = 1;
		public void SetValue(float value, bool animated) => Value = value;
	}

	public partial class UIStepper : UIControl
	{
		public UIStepper() { }
		public UIStepper(CGRect frame) : base(frame) { }
		/// <summary>
		/// Any value is kept as set; UIStepper on iOS clamps Value between its minimum and maximum.
		/// </summary>
		public double Value { get; set; }
		public double MinimumValue { get; set; }
	}

	public partial class UIDatePicker : UIControl
	{
		public virtual NSDate Date { get; set; } = NSDate.Now;
		public virtual UIDatePickerMode Mode { get; set; } = UIDatePickerMode.DateAndTime;
	}

	public partial class UIDatePicker
	{
		public virtual nint MinuteInterval { get; set; } = 1;
		public virtual NSDate MinimumDate { get; set; }
		public virtual NSDate MaximumDate { get; set; }
		public virtual double CountDownDuration { get; set; }
	}

	public partial class UIDatePicker
	{
		public virtual NSTimeZone TimeZone { get; set; }
	}

	public enum UIDatePickerMode { Time, Date, DateAndTime, CountDownTimer }

	/// <summary>A spinning wheel of rows in components; its model answers the rows and hears the selection.</summary>
	public partial class UIPickerView : UIView
	{
		readonly Dictionary<nint, nint> selected = new Dictionary<nint, nint>();

		public UIPickerView() { }
		public UIPickerView(CGRect frame) : base(frame) { }

		public UIPickerViewModel Model { get; set; }
		public bool ShowSelectionIndicator { get; set; }

		public nint SelectedRowInComponent(nint component) => selected.TryGetValue(component, out var r) ? r : 0;

		/// <summary>Selects a row; the model hears it as a user's choice would tell it.</summary>
		public void Select(nint row, nint component, bool animated)
		{
			selected[component] = row;
		}

		/// <summary>Picks a row as the user would: it becomes selected and the model is told.</summary>
		public void SendPicked(nint row, nint component)
		{
			Select(row, component, false);
			Model?.Selected(this, row, component);
		}

		/// <summary>
		/// Does nothing: the Model is never asked for components, rows or titles, unlike iOS, where
		/// this reloads them from the model.
		/// </summary>
		public void ReloadAllComponents() { }
	}

	public partial class UIPickerViewModel : NSObject
	{
		public virtual nint GetComponentCount(UIPickerView pickerView) => 1;
		public virtual nint GetRowsInComponent(UIPickerView pickerView, nint component) => 0;
		public virtual string GetTitle(UIPickerView pickerView, nint row, nint component) => null;
		public virtual nfloat GetComponentWidth(UIPickerView pickerView, nint component) => pickerView.Frame.Width;
		public virtual void Selected(UIPickerView pickerView, nint row, nint component) { }
	}

	/// <summary>A pull-to-refresh control; ValueChanged is raised through SendActionForControlEvents.</summary>
	public partial class UIRefreshControl : UIControl
	{
	}

	/// <summary>A search field: keeps its placeholder and text.</summary>
	public partial class UISearchBar : UIView
	{
		public string Placeholder { get; set; }
		public string Text { get; set; }
	}
}

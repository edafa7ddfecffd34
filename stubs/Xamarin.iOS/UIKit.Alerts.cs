// Stand-in for Xamarin.iOS: UIKit alerts and action sheets (UIAlertView, UIActionSheet, UIAlertController and its actions).
// Nothing is drawn: a shown alert or action sheet prints one line with its title and message; a button index
// given raises Clicked, an action's handler runs when it is chosen.
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public partial class UIAlertAction : NSObject
	{
		readonly Dictionary<string, NSObject> values = new Dictionary<string, NSObject>();

		public string Title { get; private set; }
		public UIAlertActionStyle Style { get; private set; }
		public Action<UIAlertAction> Handler { get; private set; }

		public static UIAlertAction Create(string title, UIAlertActionStyle style, Action<UIAlertAction> handler) =>
			new UIAlertAction { Title = title, Style = style, Handler = handler };

		/// <summary>Key-value coding: the value is kept under the key.</summary>
		public void SetValueForKey(NSObject value, NSString key) => values[key.ToString()] = value;
		public NSObject ValueForKey(NSString key) => values.TryGetValue(key.ToString(), out var v) ? v : null;
	}

	public enum UIAlertActionStyle { Default, Cancel, Destructive }

	/// <summary>An alert or action sheet; presenting it prints its title and message.</summary>
	public partial class UIAlertController : UIViewController
	{
		readonly List<UIAlertAction> actions = new List<UIAlertAction>();

		public string Message { get; set; }
		public UIAlertControllerStyle PreferredStyle { get; private set; }
		public UIAlertAction[] Actions => actions.ToArray();
		public UIPopoverPresentationController PopoverPresentationController { get; } = new UIPopoverPresentationController();

		public static UIAlertController Create(string title, string message, UIAlertControllerStyle preferredStyle) =>
			new UIAlertController { Title = title, Message = message, PreferredStyle = preferredStyle };

		public void AddAction(UIAlertAction action) => actions.Add(action);

		public override void ViewDidAppear(bool animated) => Console.WriteLine("[alert] " + Title + ": " + Message);
	}

	public partial class UIAlertController
	{
		readonly List<UITextField> textFields = new List<UITextField>();

		public UITextField[] TextFields => textFields.ToArray();

		/// <summary>Adds a text field and hands it to the configuration handler.</summary>
		public void AddTextField(Action<UITextField> configurationHandler)
		{
			var field = new UITextField();
			configurationHandler?.Invoke(field);
			textFields.Add(field);
		}
	}

	public enum UIAlertControllerStyle { ActionSheet, Alert }

	/// <summary>An alert with buttons: showing it prints one line (title and message); a tap is made with DismissWithClickedButtonIndex.</summary>
	public partial class UIAlertView : UIView
	{
		readonly List<string> buttons = new List<string>();

		public UIAlertView() { }
		public UIAlertView(string title, string message, NSObject del, string cancelButtonTitle, params string[] otherButtons)
		{
			Title = title;
			Message = message;
			if (cancelButtonTitle != null) CancelButtonIndex = AddButton(cancelButtonTitle);
			foreach (var b in otherButtons ?? new string[0]) AddButton(b);
		}

		public string Title { get; set; }
		public string Message { get; set; }
		public nint CancelButtonIndex { get; set; } = -1;
		public nint ButtonCount => buttons.Count;
		public bool Visible { get; private set; }

		public event EventHandler<UIButtonEventArgs> Clicked;
		public event EventHandler<UIButtonEventArgs> Dismissed;

		public nint AddButton(string title) { buttons.Add(title); return buttons.Count - 1; }
		public string ButtonTitle(nint index) => buttons[(int)index];

		public void Show()
		{
			Visible = true;
			DeviceConsole.Shown(this);
			Console.WriteLine("Alert: {0}: {1}", Title, Message);
		}

		/// <summary>Taps the button at the index, as the user would.</summary>
		public void DismissWithClickedButtonIndex(nint index, bool animated)
		{
			Visible = false;
			DeviceConsole.Hidden(this);
			Clicked?.Invoke(this, new UIButtonEventArgs(index));
			Dismissed?.Invoke(this, new UIButtonEventArgs(index));
		}
	}

	public partial class UIAlertView
	{
		readonly List<UITextField> textFields = new List<UITextField>();
		UIAlertViewStyle alertViewStyle;

		/// <summary>The style decides how many text fields the alert holds: none, one or two.</summary>
		public UIAlertViewStyle AlertViewStyle {
			get => alertViewStyle;
			set {
				alertViewStyle = value;
				textFields.Clear();
				var count = value == UIAlertViewStyle.Default ? 0 : value == UIAlertViewStyle.LoginAndPasswordInput ? 2 : 1;
				for (int i = 0; i < count; i++)
					textFields.Add(new UITextField());
			}
		}

		public UITextField GetTextField(nint textFieldIndex) => textFields[(int)textFieldIndex];
	}

	public enum UIAlertViewStyle { Default, SecureTextInput, PlainTextInput, LoginAndPasswordInput }

	/// <summary>An action sheet: keeps its buttons; ShowInView prints its title and buttons.</summary>
	public partial class UIActionSheet : UIView
	{
		readonly List<string> buttons = new List<string>();

		public string Title { get; set; }
		public nint CancelButtonIndex { get; set; } = -1;
		public string[] ButtonTitles => buttons.ToArray();
		public event EventHandler<UIButtonEventArgs> Clicked;

		public nint Add(string title)
		{
			buttons.Add(title);
			return buttons.Count - 1;
		}

		public void ShowInView(UIView view)
		{
			DeviceConsole.Shown(this);
			Console.WriteLine("[action sheet] " + Title + ": " + string.Join(" | ", buttons));
		}

		/// <summary>As a tap on the button: raises Clicked.</summary>
		public void DismissWithClickedButtonIndex(nint buttonIndex, bool animated)
		{
			DeviceConsole.Hidden(this);
			Clicked?.Invoke(this, new UIButtonEventArgs(buttonIndex));
		}
	}

	public partial class UIActionSheet
	{
		public UIActionSheet(string title)
		{
			Title = title;
		}

		public nint AddButton(string title) => Add(title);
	}

	public partial class UIActionSheet
	{
		public UIActionSheet() { }

		public UIActionSheet(string title, NSObject del, string cancelTitle, string destroy, params string[] other)
		{
			Title = title;
			if (cancelTitle != null) CancelButtonIndex = Add(cancelTitle);
			if (destroy != null) Add(destroy);
			foreach (var b in other ?? new string[0]) Add(b);
		}

		public string ButtonTitle(nint index) => buttons[(int)index];

		public void ShowFrom(CGRect rect, UIView inView, bool animated) => ShowInView(inView);

		public void ShowFromBarButtonItem(UIBarButtonItem item, bool animated) => ShowInView(null);
	}
}

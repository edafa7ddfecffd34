// Stand-in for Xamarin.iOS: the UIKit types and members the app's job list, job detail, helper and home screens call
// (002). Nothing is drawn; properties keep what is set; controls raise ValueChanged when their value is set through
// SendActionForControlEvents, as a touch would.
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public partial class UIView
	{
		public UIView(NSCoder coder) { }
	}

	public partial class UIViewController
	{
		public UIViewController(NSCoder coder) { }
	}

	public partial class UITableViewCell
	{
		public UITableViewCell(NSCoder coder) : this() { }
	}

	public partial class UIEvent : NSObject
	{
	}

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

		public void ReloadAllComponents() { }
		public void ReloadComponent(nint component) { }
	}

	public partial class UIPickerViewModel : NSObject
	{
		public virtual nint GetComponentCount(UIPickerView pickerView) => 1;
		public virtual nint GetRowsInComponent(UIPickerView pickerView, nint component) => 0;
		public virtual string GetTitle(UIPickerView pickerView, nint row, nint component) => null;
		public virtual nfloat GetComponentWidth(UIPickerView pickerView, nint component) => pickerView.Frame.Width;
		public virtual void Selected(UIPickerView pickerView, nint row, nint component) { }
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

	public partial class UISlider : UIControl
	{
		public UISlider() { }
		public UISlider(CGRect frame) : base(frame) { }
		public float Value { get; set; }
		public float MinValue { get; set; }
		public float MaxValue { get; set; } = 1;
		public void SetValue(float value, bool animated) => Value = value;
	}

	public partial class UIStepper : UIControl
	{
		public UIStepper() { }
		public UIStepper(CGRect frame) : base(frame) { }
		public double Value { get; set; }
		public double MinimumValue { get; set; }
		public double MaximumValue { get; set; } = 100;
		public double StepValue { get; set; } = 1;
	}

	public partial class UISwitch : UIControl
	{
		public UISwitch() { }
		public UISwitch(CGRect frame) : base(frame) { }
		public bool On { get; set; }
		public void SetState(bool newState, bool animated) => On = newState;
	}

	public partial class UIWebView : UIView
	{
		public UIWebView() { }
		public UIWebView(CGRect frame) : base(frame) { }
	}
}

namespace UIKit
{
	public partial class UITextFieldDelegate
	{
		public virtual void EditingStarted(UITextField textField) { }
		public virtual void EditingEnded(UITextField textField) { }
	}

	public partial class UIButtonEventArgs : EventArgs
	{
		public UIButtonEventArgs(nint buttonIndex) { ButtonIndex = buttonIndex; }
		public nint ButtonIndex { get; }
	}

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
			Console.WriteLine("Alert: {0}: {1}", Title, Message);
		}

		/// <summary>Taps the button at the index, as the user would.</summary>
		public void DismissWithClickedButtonIndex(nint index, bool animated)
		{
			Visible = false;
			Clicked?.Invoke(this, new UIButtonEventArgs(index));
			Dismissed?.Invoke(this, new UIButtonEventArgs(index));
		}
	}

	public partial class UICollectionViewCell : UIView
	{
		public UICollectionViewCell() { }
		public UICollectionViewCell(IntPtr handle) { }
		public UICollectionViewCell(CGRect frame) : base(frame) { }
		public string ReuseIdentifier { get; internal set; }
		public UIView ContentView => this;
	}

	/// <summary>Cells in sections, answered by its source; a dequeued cell comes from the registered nib or class.</summary>
	public partial class UICollectionView : UIScrollView
	{
		readonly Dictionary<string, UINib> nibs = new Dictionary<string, UINib>();

		public UICollectionView() { }
		public UICollectionView(CGRect frame) : base(frame) { }

		public UICollectionViewSource Source { get; set; }

		public void RegisterNibForCell(UINib nib, NSString reuseIdentifier) => nibs[reuseIdentifier.ToString()] = nib;

		public NSObject DequeueReusableCell(NSString reuseIdentifier, NSIndexPath indexPath)
		{
			var id = reuseIdentifier.ToString();
			UICollectionViewCell cell = null;
			if (nibs.TryGetValue(id, out var nib)) {
				var objects = NSBundle.MainBundle.LoadNib(nib.Name, null, null);
				for (nuint i = 0; i < objects.Count && cell == null; i++)
					cell = objects.GetItem<NSObject>(i) as UICollectionViewCell;
			}
			cell = cell ?? new UICollectionViewCell();
			cell.ReuseIdentifier = id;
			return cell;
		}

		public void ReloadData() { }
	}

	public partial class UICollectionViewSource : NSObject
	{
		public virtual nint NumberOfSections(UICollectionView collectionView) => 1;
		public virtual nint GetItemsCount(UICollectionView collectionView, nint section) => 0;
		public virtual UICollectionViewCell GetCell(UICollectionView collectionView, NSIndexPath indexPath) => null;
		public virtual void ItemSelected(UICollectionView collectionView, NSIndexPath indexPath) { }
	}

	public enum UIImagePickerControllerSourceType { PhotoLibrary, Camera, SavedPhotosAlbum }
	public enum UIImagePickerControllerCameraCaptureMode { Photo, Video }

	public partial class UIImagePickerMediaPickedEventArgs : EventArgs
	{
		public UIImagePickerMediaPickedEventArgs(NSDictionary info) { Info = info; }
		public NSDictionary Info { get; }
		public UIImage OriginalImage => Info?[(NSObject)UIImagePickerController.OriginalImage] as UIImage;
		public UIImage EditedImage => Info?[(NSObject)UIImagePickerController.EditedImage] as UIImage;
		public NSString MediaType => Info?[(NSObject)UIImagePickerController.MediaType] as NSString;
	}

	/// <summary>The camera or photo library: delivers nothing unless fed a picture with Pick.</summary>
	public partial class UIImagePickerController : UINavigationController
	{
		public static readonly NSString OriginalImage = new NSString("UIImagePickerControllerOriginalImage");
		public static readonly NSString EditedImage = new NSString("UIImagePickerControllerEditedImage");
		public static readonly NSString MediaType = new NSString("UIImagePickerControllerMediaType");

		/// <summary>Which sources this device has: none unless a setting adds them.</summary>
		public static readonly HashSet<UIImagePickerControllerSourceType> AvailableSources = new HashSet<UIImagePickerControllerSourceType>();
		public static bool IsSourceTypeAvailable(UIImagePickerControllerSourceType sourceType) => AvailableSources.Contains(sourceType);

		public UIImagePickerControllerSourceType SourceType { get; set; }
		public UIImagePickerControllerCameraCaptureMode CameraCaptureMode { get; set; }
		public string[] MediaTypes { get; set; }
		public bool AllowsEditing { get; set; }

		public event EventHandler<UIImagePickerMediaPickedEventArgs> FinishedPickingMedia;
		public event EventHandler Canceled;

		/// <summary>Hands the picker a picture, as the user taking or choosing one would.</summary>
		public void Pick(UIImage image)
		{
			var info = NSDictionary.FromObjectAndKey(image, OriginalImage);
			FinishedPickingMedia?.Invoke(this, new UIImagePickerMediaPickedEventArgs(info));
		}

		public void Cancel() => Canceled?.Invoke(this, EventArgs.Empty);
	}
}

namespace MessageUI
{
	using UIKit;

	public enum MessageComposeResult { Cancelled, Sent, Failed }

	public partial class MFMessageComposeResultEventArgs : EventArgs
	{
		public MFMessageComposeResultEventArgs(MFMessageComposeViewController controller, MessageComposeResult result) { Controller = controller; Result = result; }
		public MFMessageComposeViewController Controller { get; }
		public MessageComposeResult Result { get; }
	}

	/// <summary>The text message form: the stand-in device sends no text unless a setting says it can.</summary>
	public partial class MFMessageComposeViewController : UIViewController
	{
		public static bool CanSendText { get; set; }

		public string[] Recipients { get; set; }
		public string Body { get; set; }

		public event EventHandler<MFMessageComposeResultEventArgs> Finished;

		/// <summary>Ends the form, as the user sending or cancelling would.</summary>
		public void Finish(MessageComposeResult result) => Finished?.Invoke(this, new MFMessageComposeResultEventArgs(this, result));
	}
}

namespace UIKit
{
	public partial class UIResponder
	{
		public virtual void TouchesBegan(NSSet touches, UIEvent evt) { }
		public virtual void TouchesMoved(NSSet touches, UIEvent evt) { }
		public virtual void TouchesEnded(NSSet touches, UIEvent evt) { }
	}

	/// <summary>One finger on the screen, at a point of a view.</summary>
	public partial class UITouch : NSObject
	{
		public UITouch(UIView view, CGPoint location) { View = view; Location = location; }
		public UIView View { get; }
		public CGPoint Location { get; }
		public CGPoint LocationInView(UIView view) => Location;
	}
}

namespace UIKit
{
	public partial class UIView
	{
		public UIView(IntPtr handle) { }
	}

	public partial class UIViewController
	{
		public UIViewController(IntPtr handle) { }
	}

	public partial class UIDatePicker
	{
		public virtual nint MinuteInterval { get; set; } = 1;
		public virtual NSDate MinimumDate { get; set; }
		public virtual NSDate MaximumDate { get; set; }
		public virtual double CountDownDuration { get; set; }
	}

	public partial class UIApplication
	{
		/// <summary>Opens the address in the app that handles it: the stand-in prints one line.</summary>
		public bool OpenUrl(NSUrl url)
		{
			Console.WriteLine("Open URL: {0}", url);
			return true;
		}
	}
}

namespace UIKit
{
	public partial class UITabBarItem : UIBarItem
	{
		public string BadgeValue { get; set; }
	}

	public partial class UINavigationItem : NSObject
	{
		public string Title { get; set; }
		public UIBarButtonItem LeftBarButtonItem { get; set; }
		public UIBarButtonItem RightBarButtonItem { get; set; }
	}

	public partial class UIViewController
	{
		UITabBarItem tabBarItem;
		UINavigationItem navigationItem;

		public UITabBarItem TabBarItem { get => tabBarItem ?? (tabBarItem = new UITabBarItem()); set => tabBarItem = value; }
		public UINavigationItem NavigationItem => navigationItem ?? (navigationItem = new UINavigationItem());
	}
}

namespace UIKit
{
	public partial class UITableViewCell
	{
		public virtual UIView BackgroundView { get; set; }
	}

	public partial class UIButton
	{
		readonly Dictionary<UIControlState, UIImage> images = new Dictionary<UIControlState, UIImage>();

		public void SetImage(UIImage image, UIControlState forState) { images[forState] = image; if (forState == UIControlState.Normal) ImageView.Image = image; }
		public UIImage ImageForState(UIControlState state) => images.TryGetValue(state, out var i) ? i : null;
	}
}

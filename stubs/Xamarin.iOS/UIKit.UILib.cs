// Stand-in for Xamarin.iOS: the UIKit members the UI library (005) calls. Nothing is drawn; properties keep what is
// set; table views ask their Source for sections, rows and cells on ReloadData; animations end at once (their
// completion runs on the main loop); a popover prints one line when presented.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public struct UIEdgeInsets
	{
		public UIEdgeInsets(nfloat top, nfloat left, nfloat bottom, nfloat right) { Top = top; Left = left; Bottom = bottom; Right = right; }
		public nfloat Top, Left, Bottom, Right;
		public static readonly UIEdgeInsets Zero;
	}

	public struct UIOffset
	{
		public UIOffset(nfloat horizontal, nfloat vertical) { Horizontal = horizontal; Vertical = vertical; }
		public nfloat Horizontal, Vertical;
	}

	[Flags]
	public enum UIViewAutoresizing : ulong
	{
		None = 0, FlexibleLeftMargin = 1, FlexibleWidth = 2, FlexibleRightMargin = 4, FlexibleTopMargin = 8, FlexibleHeight = 16, FlexibleBottomMargin = 32,
		FlexibleMargins = FlexibleLeftMargin | FlexibleTopMargin | FlexibleRightMargin | FlexibleBottomMargin,
		FlexibleDimensions = FlexibleHeight | FlexibleWidth, All = FlexibleMargins | FlexibleDimensions,
	}

	public enum UIViewContentMode { ScaleToFill, ScaleAspectFit, ScaleAspectFill, Redraw, Center, Top, Bottom, Left, Right, TopLeft, TopRight, BottomLeft, BottomRight }

	[Flags]
	public enum UIViewAnimationOptions : ulong
	{
		LayoutSubviews = 1 << 0, AllowUserInteraction = 1 << 1, BeginFromCurrentState = 1 << 2, Repeat = 1 << 3, Autoreverse = 1 << 4,
		CurveEaseInOut = 0 << 16, CurveEaseIn = 1 << 16, CurveEaseOut = 2 << 16, CurveLinear = 3 << 16,
		TransitionNone = 0 << 20,
	}

	public enum UIViewAnimationCurve { EaseInOut, EaseIn, EaseOut, Linear }
	public enum UITextAlignment { Left, Center, Right, Justified, Natural }
	public enum UILineBreakMode { WordWrap, CharacterWrap, Clip, HeadTruncation, TailTruncation, MiddleTruncation }
	public enum UIControlContentHorizontalAlignment { Center, Left, Right, Fill, Leading, Trailing }
	public enum UITextBorderStyle { None, Line, Bezel, RoundedRect }
	public enum UIKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, Url, NumberPad, PhonePad, NamePhonePad, EmailAddress, DecimalPad }
	[Flags] public enum UIRectEdge : ulong { None = 0, Top = 1, Left = 2, Bottom = 4, Right = 8, All = 15 }
	public enum UIButtonType { Custom, RoundedRect, DetailDisclosure, InfoLight, InfoDark, ContactAdd, System = RoundedRect }
	public enum UIImageResizingMode { Tile, Stretch }
	[Flags] public enum UIPopoverArrowDirection : ulong { Up = 1, Down = 2, Left = 4, Right = 8, Any = 15, Unknown = ulong.MaxValue }
	public enum UIScrollViewIndicatorStyle { Default, Black, White }
	public enum UIActivityIndicatorViewStyle { WhiteLarge, White, Gray }
	public enum UISplitViewControllerDisplayMode { Automatic, PrimaryHidden, AllVisible, PrimaryOverlay }
	public enum UIDatePickerMode { Time, Date, DateAndTime, CountDownTimer }
	public enum UITableViewStyle { Plain, Grouped }
	public enum UITableViewCellStyle { Default, Value1, Value2, Subtitle }
	public enum UITableViewCellSelectionStyle { None, Blue, Gray, Default }
	public enum UITableViewCellAccessory { None, DisclosureIndicator, DetailDisclosureButton, Checkmark, DetailButton }
	public enum UITableViewScrollPosition { None, Top, Middle, Bottom }
	public enum UITableViewRowAnimation { Fade, Right, Left, Top, Bottom, None, Middle, Automatic = 100 }

	public delegate void UICompletionHandler(bool finished);
	public delegate bool UITextFieldChange(UITextField textField, NSRange range, string replacementString);

	public partial class UIResponder
	{
		public virtual bool IsFirstResponder { get; private set; }
		public virtual bool BecomeFirstResponder() => IsFirstResponder = true;
		public virtual bool ResignFirstResponder() { IsFirstResponder = false; return true; }
	}

	public partial class UIDevice
	{
		public bool CheckSystemVersion(int major, int minor)
		{
			var parts = SystemVersion.Split('.');
			int ma = int.Parse(parts[0]), mi = parts.Length > 1 ? int.Parse(parts[1]) : 0;
			return ma > major || (ma == major && mi >= minor);
		}
	}

	public partial class UIColor
	{
		public static UIColor LightTextColor => new UIColor(1f, 1f, 1f, 0.6f);
		public static UIColor FromPatternImage(UIImage image) => new UIColor(0f, 0f, 0f, 1f) { PatternImage = image };
		public UIImage PatternImage { get; private set; }

		public void GetRGBA(out nfloat red, out nfloat green, out nfloat blue, out nfloat alpha) { red = R; green = G; blue = B; alpha = A; }
		public void SetColor() { SetFill(); SetStroke(); }
		public void SetFill() { var c = UIGraphics.GetCurrentContext(); c?.SetFillColor(CGColor); }
		public void SetStroke() { }
	}

	public partial class UIFont
	{
		public nfloat LineHeight => (nfloat)(PointSize * 1.2);
	}

	public partial class UIImage : NSObject
	{
		public UIImage(CGSize size) { Size = size; }
		public UIImage(string filename) { FileName = filename; }

		public string FileName { get; }
		public CGSize Size { get; }
		public UIEdgeInsets CapInsets { get; private set; }
		public UIImageResizingMode ResizingMode { get; private set; }

		/// <summary>Null when the file does not exist (images are not shipped).</summary>
		public static UIImage FromFile(string filename) => filename != null && File.Exists(Path.Combine(NSBundle.MainBundle.BundlePath, filename)) ? new UIImage(filename) : null;
		public static UIImage FromBundle(string name) => FromFile(name);

		public UIImage CreateResizableImage(UIEdgeInsets capInsets, UIImageResizingMode resizingMode) =>
			new UIImage(FileName) { CapInsets = capInsets, ResizingMode = resizingMode };
	}

	public partial class UIImageView : UIView
	{
		public UIImageView() { }
		public UIImageView(CGRect frame) : base(frame) { }
		public UIImageView(UIImage image) { Image = image; if (image != null) Frame = new CGRect(CGPoint.Empty, image.Size); }
		public virtual UIImage Image { get; set; }
	}

	public partial class UIGestureRecognizer : NSObject
	{
		public UIView View { get; internal set; }
	}

	public partial class UITapGestureRecognizer : UIGestureRecognizer
	{
		readonly Action<UITapGestureRecognizer> action;
		public UITapGestureRecognizer(Action<UITapGestureRecognizer> action) { this.action = action; }

		/// <summary>Runs the action, as a tap on the view would.</summary>
		public void SendTap() => action?.Invoke(this);
	}

	public partial class UIView
	{
		static double animationDuration;

		public virtual bool AutosizesSubviews { get; set; } = true;
		public virtual UIViewAutoresizing AutoresizingMask { get; set; }
		public virtual bool ClipsToBounds { get; set; }
		public virtual UIViewContentMode ContentMode { get; set; }
		public virtual CGAffineTransform Transform { get; set; } = CGAffineTransform.MakeIdentity();
		public List<UIGestureRecognizer> GestureRecognizers { get; } = new List<UIGestureRecognizer>();

		public void Add(UIView view) => AddSubview(view);

		public void InsertSubviewBelow(UIView view, UIView siblingSubview)
		{
			int index = Array.IndexOf(Subviews, siblingSubview);
			InsertSubview(view, index < 0 ? 0 : index);
		}

		public void AddGestureRecognizer(UIGestureRecognizer recognizer) { GestureRecognizers.Add(recognizer); recognizer.View = this; }

		/// <summary>The changes take effect at once; the completion runs on the main loop.</summary>
		public static void Animate(double duration, double delay, UIViewAnimationOptions options, Action animation, Action completion)
		{
			animation();
			if (completion != null) UIApplication.MainLoop.Post(completion);
		}

		public static void AnimateNotify(double duration, double delay, UIViewAnimationOptions options, Action animation, UICompletionHandler completion)
		{
			animation();
			if (completion != null) UIApplication.MainLoop.Post(() => completion(true));
		}

		public static void BeginAnimations(string animationID) { }
		public static void SetAnimationDuration(double duration) => animationDuration = duration;
		public static void CommitAnimations() { }
	}

	public partial class UIControl
	{
		public virtual UIControlContentHorizontalAlignment ContentHorizontalAlignment { get; set; }
		public event EventHandler TouchDownRepeat { add => AddTarget(value, UIControlEvent.TouchDownRepeat); remove => RemoveTarget(value, UIControlEvent.TouchDownRepeat); }
	}

	public partial class UILabel
	{
		NSAttributedString attributedText;

		public virtual NSAttributedString AttributedText {
			get => attributedText;
			set { attributedText = value; Text = value?.Value; }
		}
		public virtual UITextAlignment TextAlignment { get; set; }
		public virtual UILineBreakMode LineBreakMode { get; set; } = UILineBreakMode.TailTruncation;
		public virtual bool AdjustsFontSizeToFitWidth { get; set; }
		public virtual nfloat MinimumFontSize { get; set; }
		public virtual UIColor ShadowColor { get; set; }
		public virtual CGSize ShadowOffset { get; set; }
	}

	public partial class UIButton
	{
		readonly Dictionary<UIControlState, UIColor> titleColors = new Dictionary<UIControlState, UIColor>();
		readonly Dictionary<UIControlState, UIImage> backgroundImages = new Dictionary<UIControlState, UIImage>();

		public UIButton(IntPtr handle) { }
		public UIButton(UIButtonType type) { ButtonType = type; }

		public UIButtonType ButtonType { get; }
		public UIImageView ImageView { get; } = new UIImageView();
		public virtual UIEdgeInsets ImageEdgeInsets { get; set; }
		public virtual UIEdgeInsets TitleEdgeInsets { get; set; }
		public virtual UIEdgeInsets ContentEdgeInsets { get; set; }

		public void SetTitleColor(UIColor color, UIControlState forState) { titleColors[forState] = color; if (forState == UIControlState.Normal) TitleLabel.TextColor = color; }
		public UIColor TitleColor(UIControlState state) => titleColors.TryGetValue(state, out var c) ? c : null;
		public void SetBackgroundImage(UIImage image, UIControlState forState) => backgroundImages[forState] = image;
		public UIImage BackgroundImageForState(UIControlState state) => backgroundImages.TryGetValue(state, out var i) ? i : null;
	}

	public partial class UITextFieldDelegate : NSObject { }

	public partial class UITextField
	{
		public virtual UITextBorderStyle BorderStyle { get; set; }
		public virtual UIKeyboardType KeyboardType { get; set; }
		public virtual bool AdjustsFontSizeToFitWidth { get; set; }
		public UITextFieldChange ShouldChangeCharacters { get; set; }

		/// <summary>Types the text at the end, as the keyboard would: kept only when ShouldChangeCharacters allows it.</summary>
		public bool SendTyped(string text)
		{
			var current = Text ?? "";
			if (ShouldChangeCharacters != null && !ShouldChangeCharacters(this, new NSRange(current.Length, 0), text)) return false;
			Text = current + text;
			SendActionForControlEvents(UIControlEvent.EditingChanged);
			return true;
		}
	}

	public partial class UIActivityIndicatorView : UIView
	{
		public UIActivityIndicatorView() { }
		public UIActivityIndicatorView(UIActivityIndicatorViewStyle style) { ActivityIndicatorViewStyle = style; }
		public UIActivityIndicatorViewStyle ActivityIndicatorViewStyle { get; set; }
		public bool IsAnimating { get; private set; }
		public void StartAnimating() => IsAnimating = true;
		public void StopAnimating() => IsAnimating = false;
	}

	public partial class UIDatePicker : UIControl
	{
		public virtual NSDate Date { get; set; } = NSDate.Now;
		public virtual UIDatePickerMode Mode { get; set; } = UIDatePickerMode.DateAndTime;
	}

	public partial class UIScrollView : UIView
	{
		CGPoint contentOffset;

		public UIScrollView() { }
		public UIScrollView(CGRect frame) : base(frame) { }

		/// <summary>Setting it raises Scrolled, as scrolling does.</summary>
		public virtual CGPoint ContentOffset {
			get => contentOffset;
			set { contentOffset = value; Scrolled?.Invoke(this, EventArgs.Empty); }
		}
		public virtual CGSize ContentSize { get; set; }
		public virtual UIEdgeInsets ContentInset { get; set; }
		public virtual bool PagingEnabled { get; set; }
		public virtual bool ScrollEnabled { get; set; } = true;
		public virtual bool DelaysContentTouches { get; set; } = true;
		public virtual bool ShowsVerticalScrollIndicator { get; set; } = true;
		public virtual UIScrollViewIndicatorStyle IndicatorStyle { get; set; }
		public event EventHandler Scrolled;

		/// <summary>Scrolls the least distance that shows the rectangle.</summary>
		public void ScrollRectToVisible(CGRect rect, bool animated)
		{
			var offset = ContentOffset;
			if (rect.Y < offset.Y) offset.Y = rect.Y;
			else if (rect.Bottom > offset.Y + Frame.Height) offset.Y = rect.Bottom - Frame.Height;
			if (rect.X < offset.X) offset.X = rect.X;
			else if (rect.Right > offset.X + Frame.Width) offset.X = rect.Right - Frame.Width;
			ContentOffset = offset;
		}
	}

	/// <summary>A table's data source and delegate. Rows and cells must be given by the subclass.</summary>
	public partial class UITableViewSource : NSObject
	{
		public virtual nint NumberOfSections(UITableView tableView) => 1;
		public virtual nint RowsInSection(UITableView tableview, nint section) => throw new InvalidOperationException(GetType().Name + " gives no rows");
		public virtual UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath) => throw new InvalidOperationException(GetType().Name + " gives no cells");
		public virtual string TitleForHeader(UITableView tableView, nint section) => null;
		public virtual string TitleForFooter(UITableView tableView, nint section) => null;
		public virtual void RowSelected(UITableView tableView, NSIndexPath indexPath) { }
	}

	public partial class UITableView : UIScrollView
	{
		readonly Dictionary<NSIndexPath, UITableViewCell> cells = new Dictionary<NSIndexPath, UITableViewCell>();
		readonly List<UITableViewCell> reusable = new List<UITableViewCell>();

		public UITableView() { }
		public UITableView(CGRect frame) : base(frame) { }
		public UITableView(CGRect frame, UITableViewStyle style) : base(frame) { Style = style; }

		public UITableViewStyle Style { get; }
		public virtual UITableViewSource Source { get; set; }
		public virtual nfloat RowHeight { get; set; } = 44;
		public virtual UIColor SeparatorColor { get; set; }
		public virtual UIView BackgroundView { get; set; }
		public NSIndexPath IndexPathForSelectedRow { get; private set; }

		public nint NumberOfSections() => Source?.NumberOfSections(this) ?? 0;
		public nint NumberOfRowsInSection(nint section) => Source?.RowsInSection(this, section) ?? 0;

		/// <summary>The cell shown at the index path (after ReloadData), or null.</summary>
		public UITableViewCell CellAt(NSIndexPath indexPath) => cells.TryGetValue(indexPath, out var c) ? c : null;
		public UITableViewCell[] VisibleCells => cells.OrderBy(kv => (long)kv.Key.Section).ThenBy(kv => (long)kv.Key.Row).Select(kv => kv.Value).ToArray();

		/// <summary>Asks the source for every section, row and cell; the cells shown before become reusable.</summary>
		public virtual void ReloadData()
		{
			foreach (var c in cells.Values) { c.RemoveFromSuperview(); if (c.ReuseIdentifier != null) reusable.Add(c); }
			cells.Clear();
			if (Source == null) return;
			for (nint s = 0; s < Source.NumberOfSections(this); s++)
				for (nint r = 0; r < Source.RowsInSection(this, s); r++) {
					var path = NSIndexPath.FromRowSection(r, s);
					var cell = Source.GetCell(this, path);
					cells[path] = cell;
					AddSubview(cell);
				}
		}

		public void ReloadSections(NSIndexSet sections, UITableViewRowAnimation withRowAnimation) => ReloadData();

		public UITableViewCell DequeueReusableCell(string identifier)
		{
			var cell = reusable.FirstOrDefault(c => c.ReuseIdentifier == identifier);
			reusable.Remove(cell);
			return cell;
		}

		public void SelectRow(NSIndexPath indexPath, bool animated, UITableViewScrollPosition scrollPosition)
		{
			if (IndexPathForSelectedRow != null && CellAt(IndexPathForSelectedRow) is UITableViewCell old) old.Selected = false;
			IndexPathForSelectedRow = indexPath;
			if (indexPath != null && CellAt(indexPath) is UITableViewCell cell) cell.Selected = true;
		}

		public void DeselectRow(NSIndexPath indexPath, bool animated)
		{
			if (CellAt(indexPath) is UITableViewCell cell) cell.Selected = false;
			if (Equals(IndexPathForSelectedRow, indexPath)) IndexPathForSelectedRow = null;
		}

		/// <summary>Selects the row and tells the source, as a tap on it would.</summary>
		public void SendRowSelected(NSIndexPath indexPath)
		{
			SelectRow(indexPath, false, UITableViewScrollPosition.None);
			Source?.RowSelected(this, indexPath);
		}

		public void ScrollToRow(NSIndexPath indexPath, UITableViewScrollPosition atScrollPosition, bool animated)
		{
			if (CellAt(indexPath) is UITableViewCell cell) ScrollRectToVisible(cell.Frame, animated);
		}
	}

	public partial class UITableViewCell : UIView
	{
		UILabel detailTextLabel;

		public UITableViewCell() : this(UITableViewCellStyle.Default, null) { }
		public UITableViewCell(IntPtr handle) : this() { }
		public UITableViewCell(UITableViewCellStyle style, string reuseIdentifier)
		{
			Style = style;
			ReuseIdentifier = reuseIdentifier;
			ContentView = new UIView(new CGRect(0, 0, 320, 44));
			AddSubview(ContentView);
			ContentView.AddSubview(TextLabel);
			if (style != UITableViewCellStyle.Default) ContentView.AddSubview(detailTextLabel = new UILabel());
		}

		public UITableViewCellStyle Style { get; }
		public string ReuseIdentifier { get; }
		public UIView ContentView { get; }
		public UILabel TextLabel { get; } = new UILabel();
		/// <summary>Null for the Default style.</summary>
		public UILabel DetailTextLabel => detailTextLabel;
		public virtual bool Selected { get; set; }
		public virtual UITableViewCellSelectionStyle SelectionStyle { get; set; } = UITableViewCellSelectionStyle.Blue;
		public virtual UITableViewCellAccessory Accessory { get; set; }
		[Export("indentationLevel")] public virtual nint IndentationLevel { get; set; }
	}

	public partial class UINib : NSObject
	{
		UINib(string name, NSBundle bundle) { Name = name; Bundle = bundle; }
		public static UINib FromName(string name, NSBundle bundle) => new UINib(name, bundle);
		public string Name { get; }
		public NSBundle Bundle { get; }
	}

	public partial class UIViewController
	{
		readonly List<UIViewController> children = new List<UIViewController>();

		public UIViewController ParentViewController { get; private set; }
		public UIViewController[] ChildViewControllers => children.ToArray();
		public UINavigationController NavigationController => this as UINavigationController ?? ParentViewController?.NavigationController;
		public UISplitViewController SplitViewController => ParentViewController as UISplitViewController ?? ParentViewController?.SplitViewController;
		public virtual UIRectEdge EdgesForExtendedLayout { get; set; } = UIRectEdge.All;

		public void Add(UIView view) => View.AddSubview(view);
		public virtual void ViewWillLayoutSubviews() { }
		public virtual void ViewDidUnload() { }

		public virtual void AddChildViewController(UIViewController childController)
		{
			childController.RemoveFromParentViewController();
			children.Add(childController);
			childController.ParentViewController = this;
		}

		public virtual void RemoveFromParentViewController()
		{
			ParentViewController?.children.Remove(this);
			ParentViewController = null;
		}

		/// <summary>Pushes on the navigation controller holding this one, else presents it.</summary>
		public virtual void ShowViewController(UIViewController vc, NSObject sender)
		{
			if (NavigationController != null && NavigationController != this) NavigationController.PushViewController(vc, true);
			else PresentViewController(vc, true, null);
		}

		public void DismissModalViewController(bool animated) => DismissViewController(animated, null);
	}

	public partial class UINavigationController : UIViewController
	{
		public UINavigationController() { }
		public UINavigationController(UIViewController rootViewController) { PushViewController(rootViewController, false); }

		public UIViewController[] ViewControllers {
			get => ChildViewControllers;
			set { foreach (var c in ChildViewControllers) c.RemoveFromParentViewController(); foreach (var c in value ?? new UIViewController[0]) AddChildViewController(c); }
		}
		public UIViewController TopViewController => ChildViewControllers.LastOrDefault();
		public UIViewController VisibleViewController => PresentedViewController ?? TopViewController;

		public virtual void PushViewController(UIViewController viewController, bool animated) => AddChildViewController(viewController);

		public virtual UIViewController PopViewController(bool animated)
		{
			var top = ChildViewControllers.Length > 1 ? TopViewController : null;
			top?.RemoveFromParentViewController();
			return top;
		}

		public override void ShowViewController(UIViewController vc, NSObject sender) => PushViewController(vc, true);
	}

	public partial class UISplitViewController : UIViewController
	{
		public UIViewController[] ViewControllers {
			get => ChildViewControllers;
			set { foreach (var c in ChildViewControllers) c.RemoveFromParentViewController(); foreach (var c in value ?? new UIViewController[0]) AddChildViewController(c); }
		}
		public UISplitViewControllerDisplayMode PreferredDisplayMode { get; set; }
	}

	public partial class UITableViewController : UIViewController
	{
		public UITableViewController() { }
		public UITableViewController(UITableViewStyle withStyle) { Style = withStyle; }
		public UITableViewStyle Style { get; }
		public UITableView TableView { get => View as UITableView; set => View = value; }
		public override void LoadView() => View = new UITableView(UIScreen.MainScreen.Bounds, Style);
	}

	/// <summary>Keeps its content controller; presenting prints one line.</summary>
	public partial class UIPopoverController : NSObject
	{
		public UIPopoverController(UIViewController viewController) { ContentViewController = viewController; }
		public UIViewController ContentViewController { get; }
		public CGSize PopoverContentSize { get; set; }
		public bool PopoverVisible { get; private set; }

		public void PresentFromRect(CGRect rect, UIView view, UIPopoverArrowDirection arrowDirections, bool animated)
		{
			PopoverVisible = true;
			var _ = ContentViewController.View;
			Console.WriteLine("[popover] " + UIViewController.Describe(ContentViewController));
			ContentViewController.ViewWillAppear(animated);
			ContentViewController.ViewDidAppear(animated);
		}

		public void Dismiss(bool animated)
		{
			if (!PopoverVisible) return;
			PopoverVisible = false;
			ContentViewController.ViewWillDisappear(animated);
			ContentViewController.ViewDidDisappear(animated);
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

	public partial class UIStringAttributes
	{
		public UIFont Font { get; set; }
		public UIColor ForegroundColor { get; set; }
	}

	public partial class UIBezierPath : NSObject
	{
		UIBezierPath(CGRect bounds) { Bounds = bounds; }
		public static UIBezierPath FromRect(CGRect rect) => new UIBezierPath(rect);
		public static UIBezierPath FromRoundedRect(CGRect rect, nfloat cornerRadius) => new UIBezierPath(rect);
		public CGRect Bounds { get; }
		public CGPath CGPath { get; } = new CGPath();
		public void Fill() => UIGraphics.GetCurrentContext()?.AddPath(CGPath);
		public void Stroke() => UIGraphics.GetCurrentContext()?.AddPath(CGPath);
	}

	/// <summary>The stack of drawing contexts: Draw is never called by the stand-in, so it is empty unless pushed.</summary>
	public static partial class UIGraphics
	{
		[ThreadStatic] static Stack<CGContext> contexts;
		[ThreadStatic] static Stack<CGSize> imageSizes;
		static Stack<CGContext> Contexts => contexts ?? (contexts = new Stack<CGContext>());
		static Stack<CGSize> ImageSizes => imageSizes ?? (imageSizes = new Stack<CGSize>());

		public static CGContext GetCurrentContext() => Contexts.Count > 0 ? Contexts.Peek() : null;
		public static void PushContext(CGContext context) => Contexts.Push(context);
		public static void PopContext() { if (Contexts.Count > 0) Contexts.Pop(); }
		public static void BeginImageContext(CGSize size) { Contexts.Push(new CGContext()); ImageSizes.Push(size); }
		public static UIImage GetImageFromCurrentImageContext() => ImageSizes.Count > 0 ? new UIImage(ImageSizes.Peek()) : null;
		public static void EndImageContext() { if (ImageSizes.Count > 0) { ImageSizes.Pop(); PopContext(); } }
	}

	/// <summary>Text measuring: a character is 0.6 and a line 1.2 times the font size; nothing is drawn.</summary>
	public static partial class UIStringDrawing
	{
		internal static CGSize Measure(string text, UIFont font)
		{
			nfloat size = font?.PointSize ?? 17;
			var lines = (text ?? "").Split('\n');
			return new CGSize(lines.Max(l => l.Length) * size * 0.6, lines.Length * size * 1.2);
		}

		public static CGSize DrawString(this string str, CGRect rect, UIFont font, UILineBreakMode mode, UITextAlignment alignment)
		{
			var size = Measure(str, font);
			return new CGSize(Math.Min(size.Width, rect.Width), Math.Min(size.Height, rect.Height));
		}
	}
}

namespace Foundation
{
	public partial class NSString
	{
		public CGSize GetSizeUsingAttributes(UIKit.UIStringAttributes attributes) => UIKit.UIStringDrawing.Measure(this, attributes?.Font);
	}

	public struct NSRange
	{
		public NSRange(nint start, nint len) { Location = start; Length = len; }
		public nint Location, Length;
	}
}

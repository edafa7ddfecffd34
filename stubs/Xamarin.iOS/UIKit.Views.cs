// Stand-in for Xamarin.iOS: UIKit's view and the plain views (labels, scroll views, web views, activity and progress
// indicators). Views keep their subviews and what is set; animations end at once (their completion runs on the
// main loop). Nothing is drawn or loaded.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public partial class UIView : UIResponder
	{
		readonly List<UIView> subviews = new List<UIView>();

		public UIView() { }
		public UIView(CGRect frame) { Frame = frame; }

		public virtual CGRect Frame { get; set; }
		/// <summary>
		/// Bounds always start at zero here, even in a scroll view. UIKit moves the bounds origin
		/// with the content offset.
		/// </summary>
		public virtual CGRect Bounds { get => new CGRect(0, 0, Frame.Width, Frame.Height); set => Frame = new CGRect(Frame.X, Frame.Y, value.Width, value.Height); }
		public CGPoint Center { get => new CGPoint(Frame.X + Frame.Width / 2, Frame.Y + Frame.Height / 2); set => Frame = new CGRect(value.X - Frame.Width / 2, value.Y - Frame.Height / 2, Frame.Width, Frame.Height); }
		public virtual UIColor BackgroundColor { get; set; }
		public virtual bool Hidden { get; set; }
		public virtual nfloat Alpha { get; set; } = 1f;
		public virtual nint Tag { get; set; }
		public virtual bool UserInteractionEnabled { get; set; } = true;
		public UIView Superview { get; private set; }
		/// <summary>The controller whose view this is.</summary>
		internal UIViewController Controller;
		public UIView[] Subviews => subviews.ToArray();
		public UIWindow Window => this as UIWindow ?? Superview?.Window;

		public virtual void AddSubview(UIView view)
		{
			if (view == null) return;
			view.RemoveFromSuperview();
			subviews.Add(view);
			view.Superview = this;
		}

		public void InsertSubview(UIView view, nint atIndex)
		{
			view.RemoveFromSuperview();
			subviews.Insert(Math.Min((int)atIndex, subviews.Count), view);
			view.Superview = this;
		}

		public virtual void RemoveFromSuperview()
		{
			Superview?.subviews.Remove(this);
			Superview = null;
		}

		public void BringSubviewToFront(UIView view) { if (subviews.Remove(view)) subviews.Add(view); }
		public void SendSubviewToBack(UIView view) { if (subviews.Remove(view)) subviews.Insert(0, view); }
		public UIView ViewWithTag(nint tag) => Tag == tag ? this : subviews.Select(v => v.ViewWithTag(tag)).FirstOrDefault(v => v != null);

		public virtual void SetNeedsDisplay() { }
		public virtual void SetNeedsLayout() { }
		public virtual void LayoutSubviews() { }
		/// <summary>
		/// Always runs LayoutSubviews, since SetNeedsLayout marks nothing. UIKit lays out only when
		/// a layout has been marked as needed.
		/// </summary>
		public virtual void LayoutIfNeeded() => LayoutSubviews();
		public virtual void Draw(CGRect rect) { }
		public virtual bool EndEditing(bool force) => true;
		public virtual CGSize SizeThatFits(CGSize size) => Frame.Size;
		/// <summary>
		/// Does nothing, so a label keeps its frame, whereas UIKit sizes a label to fit its text.
		/// </summary>
		public virtual void SizeToFit() { }
	}

	public partial class UIView
	{
		CoreAnimation.CALayer layer;
		public CoreAnimation.CALayer Layer => layer ?? (layer = new CoreAnimation.CALayer());
	}

	public partial class UIView
	{
		public UIView(NSCoder coder) { }
	}

	public partial class UIView
	{
		public UIView(IntPtr handle) { }
	}

	public partial class UIView
	{
		static UIViewAnimationCurve animationCurve;

		/// <summary>Adds each view in turn, so each ends up above the ones before it.</summary>
		public void AddSubviews(params UIView[] views)
		{
			foreach (var view in views)
				AddSubview(view);
		}

		public static void SetAnimationCurve(UIViewAnimationCurve curve) => animationCurve = curve;
	}

	public partial class UIView
	{
		/// <summary>The point, given in this view's coordinates, in <paramref name="toView"/>'s (the window's when null).</summary>
		public CGPoint ConvertPointToView(CGPoint point, UIView toView)
		{
			nfloat x = point.X, y = point.Y;
			// Only frame origins are summed, ignoring each view's bounds origin, scroll offset and
			// transform, which UIKit takes into account.
			for (var v = this; v != null; v = v.Superview) { x += v.Frame.X; y += v.Frame.Y; }
			for (var v = toView; v != null; v = v.Superview) { x -= v.Frame.X; y -= v.Frame.Y; }
			return new CGPoint(x, y);
		}
	}

	public partial class UIView
	{
		private readonly System.Collections.Generic.List<NSLayoutConstraint> _constraints = new System.Collections.Generic.List<NSLayoutConstraint>();

		public NSLayoutConstraint[] Constraints => _constraints.ToArray();

		public void RemoveConstraints(NSLayoutConstraint[] constraints)
		{
			foreach (var constraint in constraints)
				_constraints.Remove(constraint);
		}
	}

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

	public partial class UIView
	{
		/// <summary>The id UI automation finds the view by; kept as set.</summary>
		public string AccessibilityIdentifier { get; set; }
	}

	public partial class UIView
	{
		/// <summary>Nothing is laid out on this machine.</summary>
		public virtual void UpdateConstraints() { }
	}

	public partial class UIView
	{
		NSLayoutDimension heightAnchor, widthAnchor;

		public NSLayoutDimension HeightAnchor => heightAnchor ?? (heightAnchor = new NSLayoutDimension());
		public NSLayoutDimension WidthAnchor => widthAnchor ?? (widthAnchor = new NSLayoutDimension());
		public bool TranslatesAutoresizingMaskIntoConstraints { get; set; } = true;
	}

	public partial class UIView
	{
		static double animationDuration;

		public virtual bool AutosizesSubviews { get; set; } = true;
		public virtual UIViewAutoresizing AutoresizingMask { get; set; }
		public virtual bool ClipsToBounds { get; set; }
		public virtual UIViewContentMode ContentMode { get; set; }
		/// <summary>
		/// Kept as set but does not change Frame, whereas in UIKit a transform changes the frame
		/// the view reports.
		/// </summary>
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
			// finished is always true because the change has already been made. UIKit passes false
			// when an animation is cut short.
			if (completion != null) UIApplication.MainLoop.Post(() => completion(true));
		}

		public static void BeginAnimations(string animationID) { }
		public static void SetAnimationDuration(double duration) => animationDuration = duration;
		public static void CommitAnimations() { }
	}

	public partial class UIView
	{
		/// <summary>UIKit's default margins of 8 points on each side.</summary>
		public virtual UIEdgeInsets LayoutMargins { get; set; } = new UIEdgeInsets(8, 8, 8, 8);

		/// <summary>The rect given in this view's coordinates, in those of another view (null: the window).</summary>
		public CGRect ConvertRectToView(CGRect rect, UIView view)
		{
			var from = OriginInWindow(this);
			var to = view == null ? CGPoint.Empty : OriginInWindow(view);
			return new CGRect(rect.X + from.X - to.X, rect.Y + from.Y - to.Y, rect.Width, rect.Height);
		}

		static CGPoint OriginInWindow(UIView view)
		{
			nfloat x = 0, y = 0;
			for (var v = view; v != null && !(v is UIWindow); v = v.Superview) { x += v.Frame.X; y += v.Frame.Y; }
			return new CGPoint(x, y);
		}
	}

	[Flags]
	public enum UIViewAutoresizing : ulong
	{
		None = 0, FlexibleLeftMargin = 1, FlexibleWidth = 2, FlexibleRightMargin = 4, FlexibleTopMargin = 8, FlexibleHeight = 16, FlexibleBottomMargin = 32,
		FlexibleMargins = FlexibleLeftMargin | FlexibleTopMargin | FlexibleRightMargin | FlexibleBottomMargin,
		FlexibleDimensions = FlexibleHeight | FlexibleWidth, All = FlexibleMargins | FlexibleDimensions,
	}

	public enum UIViewContentMode { ScaleToFill, ScaleAspectFit, ScaleAspectFill, Redraw, Center, Top, Bottom, Left, Right, TopLeft, TopRight, BottomLeft, BottomRight }

	public enum UIViewAnimationCurve { EaseInOut, EaseIn, EaseOut, Linear }

	[Flags]
	public enum UIViewAnimationOptions : ulong
	{
		LayoutSubviews = 1 << 0, AllowUserInteraction = 1 << 1, BeginFromCurrentState = 1 << 2, Repeat = 1 << 3, Autoreverse = 1 << 4,
		CurveEaseInOut = 0 << 16, CurveEaseIn = 1 << 16, CurveEaseOut = 2 << 16, CurveLinear = 3 << 16,
		TransitionNone = 0 << 20,
	}

	public delegate void UICompletionHandler(bool finished);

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
			// The offset is not kept within the content size and insets, as UIKit keeps it.
			if (rect.Y < offset.Y) offset.Y = rect.Y;
			else if (rect.Bottom > offset.Y + Frame.Height) offset.Y = rect.Bottom - Frame.Height;
			if (rect.X < offset.X) offset.X = rect.X;
			else if (rect.Right > offset.X + Frame.Width) offset.X = rect.Right - Frame.Width;
			ContentOffset = offset;
		}
	}

	public partial class UIScrollView
	{
		public UIEdgeInsets ScrollIndicatorInsets { get; set; }
	}

	public enum UIScrollViewIndicatorStyle { Default, Black, White }

	public partial class UILabel : UIView
	{
		public UILabel() { }
		public UILabel(CGRect frame) : base(frame) { }
		public virtual string Text { get; set; }
		public virtual UIColor TextColor { get; set; }
		public virtual UIFont Font { get; set; }
		public virtual nint Lines { get; set; } = 1;
	}

	public partial class UILabel
	{
		/// <summary>A disabled label is shown dimmed.</summary>
		public bool Enabled { get; set; } = true;
	}

	public partial class UILabel
	{
		NSAttributedString attributedText;

		public virtual NSAttributedString AttributedText {
			get => attributedText;
			// Setting Text later leaves this attributed string as it was, whereas UIKit replaces
			// the attributed text when Text is set.
			set { attributedText = value; Text = value?.Value; }
		}
		public virtual UITextAlignment TextAlignment { get; set; }
		public virtual UILineBreakMode LineBreakMode { get; set; } = UILineBreakMode.TailTruncation;
		public virtual bool AdjustsFontSizeToFitWidth { get; set; }
		public virtual nfloat MinimumFontSize { get; set; }
		public virtual UIColor ShadowColor { get; set; }
		public virtual CGSize ShadowOffset { get; set; }
	}

	public enum UILineBreakMode { WordWrap, CharacterWrap, Clip, HeadTruncation, TailTruncation, MiddleTruncation }

	public enum UITextAlignment { Left, Center, Right, Justified, Natural }

	public partial class UIWebView : UIView
	{
		public UIWebView() { }
		public UIWebView(CGRect frame) : base(frame) { }
	}

	public partial class UIWebView
	{
		/// <summary>
		/// The page asked for last; nothing is loaded.
		/// </summary>
		public NSUrlRequest Request { get; private set; }

		public void LoadRequest(NSUrlRequest request) { if (Request != null) history.Push(Request); Request = request; }

		/// <summary>
		/// The page shown from its HTML; the console shows its text.
		/// </summary>
		public string HtmlContent { get; private set; }

		public void LoadHtmlString(string htmlContent, NSUrl baseUrl) { HtmlContent = htmlContent; }
	}

	public partial class UIWebView
	{
		readonly Stack<NSUrlRequest> history = new Stack<NSUrlRequest>();

		/// <summary>True once a page was asked for after another one.</summary>
		public bool CanGoBack => history.Count > 0;

		public void GoBack()
		{
			if (history.Count > 0)
				Request = history.Pop();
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

	public enum UIActivityIndicatorViewStyle { WhiteLarge, White, Gray }

	/// <summary>A progress bar: keeps its progress (0 to 1).</summary>
	public partial class UIProgressView : UIView
	{
		/// <summary>
		/// Stored as given, whereas UIKit pins values below 0 to 0 and values above 1 to 1.
		/// </summary>
		public virtual float Progress { get; set; }
	}
}

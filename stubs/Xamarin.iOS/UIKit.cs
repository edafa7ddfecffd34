// Stand-in for Xamarin.iOS: the UIKit namespace as the project calls it. A plain stand-in of the device and its
// OS: nothing is drawn; properties keep what is set, views keep their subviews, controls raise their events when
// SendActionForControlEvents is called, and the main loop runs what is posted to the main thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	/// <summary>The main thread's loop: the thread that runs it is the main thread.</summary>
	public sealed class MainLoop
	{
		readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
		int mainThreadId;

		internal MainLoop() { mainThreadId = Thread.CurrentThread.ManagedThreadId; }

		public bool IsMainThread => Thread.CurrentThread.ManagedThreadId == mainThreadId;

		public void Post(Action action) => queue.Add(action);

		public void Send(Action action)
		{
			if (IsMainThread) { action(); return; }
			using (var done = new ManualResetEventSlim()) {
				Exception error = null;
				Post(() => { try { action(); } catch (Exception ex) { error = ex; } finally { done.Set(); } });
				done.Wait();
				if (error != null) throw error;
			}
		}

		CancellationTokenSource running;

		/// <summary>Ends the Run that is going on (a test ends a started app this way).</summary>
		public void Stop() => running?.Cancel();

		/// <summary>Makes the calling thread the main thread and runs what is posted until the token is cancelled or Stop is called.</summary>
		public void Run(CancellationToken token = default(CancellationToken))
		{
			var stop = running = new CancellationTokenSource();
			token = CancellationTokenSource.CreateLinkedTokenSource(token, stop.Token).Token;
			int previous = mainThreadId;
			mainThreadId = Thread.CurrentThread.ManagedThreadId;
			try {
				while (!token.IsCancellationRequested) {
					if (queue.TryTake(out var action, Timeout.Infinite, token))
						action();
				}
			} catch (OperationCanceledException) {
			} finally {
				// the thread that was the main thread before the loop ran is the main thread again
				mainThreadId = previous;
			}
		}

		/// <summary>Runs what is queued now, on the calling thread (for a caller that owns the main thread).</summary>
		public void RunPending()
		{
			while (queue.TryTake(out var action))
				action();
		}
	}

	public partial class UIResponder : NSObject
	{
	}

	public partial class UIApplication : UIResponder
	{
		public static MainLoop MainLoop { get; } = new MainLoop();

		public static UIApplication SharedApplication { get; } = new UIApplication();

		public IUIApplicationDelegate Delegate { get; set; }

		public UIWindow KeyWindow { get; internal set; }

		/// <summary>Creates the delegate class registered under <paramref name="delegateClassName"/> (the most
		/// derived one), calls FinishedLaunching, then runs the main loop.</summary>
		public static void Main(string[] args, string principalClassName, string delegateClassName)
		{
			var candidates = AppDomain.CurrentDomain.GetAssemblies()
				.SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
				.Where(t => !t.IsAbstract && typeof(UIApplicationDelegate).IsAssignableFrom(t))
				.Where(t => t.GetCustomAttributes(typeof(RegisterAttribute), false).Cast<RegisterAttribute>().Any(r => r.Name == delegateClassName))
				.ToList();
			var type = candidates.FirstOrDefault(t => !candidates.Any(o => o != t && t.IsAssignableFrom(o)))
				?? throw new InvalidOperationException("No application delegate is registered as " + delegateClassName);
			var appDelegate = (UIApplicationDelegate)Activator.CreateInstance(type);
			SharedApplication.Delegate = appDelegate;
			MainLoop.Post(() => appDelegate.FinishedLaunching(SharedApplication, new NSDictionary()));
			MainLoop.Run();
		}
	}

	public partial interface IUIApplicationDelegate { }

	public partial class UIApplicationDelegate : UIResponder, IUIApplicationDelegate
	{
		public virtual UIWindow Window { get; set; }
		public virtual bool FinishedLaunching(UIApplication application, NSDictionary launchOptions) => true;
	}

	public enum UIUserInterfaceIdiom { Unspecified = -1, Phone = 0, Pad = 1 }

	public partial class UIDevice : NSObject
	{
		public static UIDevice CurrentDevice { get; } = new UIDevice();

		/// <summary>iPad unless the setting WOB_IDIOM (environment) says phone.</summary>
		public UIUserInterfaceIdiom UserInterfaceIdiom =>
			string.Equals(Environment.GetEnvironmentVariable("WOB_IDIOM"), "phone", StringComparison.OrdinalIgnoreCase)
				? UIUserInterfaceIdiom.Phone : UIUserInterfaceIdiom.Pad;

		public string SystemVersion { get; set; } = "12.0";
		public string Model => UserInterfaceIdiom == UIUserInterfaceIdiom.Phone ? "iPhone" : "iPad";
		public string Name { get; set; } = Environment.MachineName;
		public string SystemName => "iOS";
	}

	public partial class UIColor : NSObject
	{
		public UIColor(nfloat red, nfloat green, nfloat blue, nfloat alpha) { R = red; G = green; B = blue; A = alpha; }

		public nfloat R { get; }
		public nfloat G { get; }
		public nfloat B { get; }
		public nfloat A { get; }

		public static UIColor FromRGB(int red, int green, int blue) => FromRGBA(red, green, blue, 255);
		public static UIColor FromRGBA(int red, int green, int blue, int alpha) => new UIColor(red / 255f, green / 255f, blue / 255f, alpha / 255f);
		public static UIColor FromRGB(nfloat red, nfloat green, nfloat blue) => new UIColor(red, green, blue, 1f);
		public static UIColor FromRGBA(nfloat red, nfloat green, nfloat blue, nfloat alpha) => new UIColor(red, green, blue, alpha);
		public static UIColor FromWhiteAlpha(nfloat white, nfloat alpha) => new UIColor(white, white, white, alpha);

		public UIColor ColorWithAlpha(nfloat alpha) => new UIColor(R, G, B, alpha);
		public CGColor CGColor => new CGColor(this);

		public static UIColor Black => new UIColor(0f, 0f, 0f, 1f);
		public static UIColor White => new UIColor(1f, 1f, 1f, 1f);
		public static UIColor Clear => new UIColor(0f, 0f, 0f, 0f);
		public static UIColor Red => new UIColor(1f, 0f, 0f, 1f);
		public static UIColor Green => new UIColor(0f, 1f, 0f, 1f);
		public static UIColor Blue => new UIColor(0f, 0f, 1f, 1f);
		public static UIColor Gray => new UIColor(0.5f, 0.5f, 0.5f, 1f);
		public static UIColor LightGray => new UIColor(2 / 3f, 2 / 3f, 2 / 3f, 1f);
		public static UIColor DarkGray => new UIColor(1 / 3f, 1 / 3f, 1 / 3f, 1f);
		public static UIColor Yellow => new UIColor(1f, 1f, 0f, 1f);
		public static UIColor Orange => new UIColor(1f, 0.5f, 0f, 1f);

		public override bool Equals(object obj) => obj is UIColor c && c.R == R && c.G == G && c.B == B && c.A == A;
		public override int GetHashCode() => R.GetHashCode() ^ G.GetHashCode() * 3 ^ B.GetHashCode() * 7 ^ A.GetHashCode() * 11;
		public override string ToString() => $"UIColor({R}, {G}, {B}, {A})";
	}

	public partial class UIFont : NSObject
	{
		public UIFont(string name, nfloat size) { Name = name; PointSize = size; }
		public string Name { get; }
		public nfloat PointSize { get; }
		public static UIFont FromName(string name, nfloat size) => new UIFont(name, size);
		public static UIFont SystemFontOfSize(nfloat size) => new UIFont("System", size);
		public static UIFont BoldSystemFontOfSize(nfloat size) => new UIFont("System-Bold", size);
		public UIFont WithSize(nfloat size) => new UIFont(Name, size);
	}

	public partial class UIView : UIResponder
	{
		readonly List<UIView> subviews = new List<UIView>();

		public UIView() { }
		public UIView(CGRect frame) { Frame = frame; }

		public virtual CGRect Frame { get; set; }
		public virtual CGRect Bounds { get => new CGRect(0, 0, Frame.Width, Frame.Height); set => Frame = new CGRect(Frame.X, Frame.Y, value.Width, value.Height); }
		public CGPoint Center { get => new CGPoint(Frame.X + Frame.Width / 2, Frame.Y + Frame.Height / 2); set => Frame = new CGRect(value.X - Frame.Width / 2, value.Y - Frame.Height / 2, Frame.Width, Frame.Height); }
		public virtual UIColor BackgroundColor { get; set; }
		public virtual bool Hidden { get; set; }
		public virtual nfloat Alpha { get; set; } = 1f;
		public virtual nint Tag { get; set; }
		public virtual bool UserInteractionEnabled { get; set; } = true;
		public UIView Superview { get; private set; }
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
		public virtual void LayoutIfNeeded() => LayoutSubviews();
		public virtual void Draw(CGRect rect) { }
		public virtual bool EndEditing(bool force) => true;
		public virtual CGSize SizeThatFits(CGSize size) => Frame.Size;
		public virtual void SizeToFit() { }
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

	public partial class UILabel : UIView
	{
		public UILabel() { }
		public UILabel(CGRect frame) : base(frame) { }
		public virtual string Text { get; set; }
		public virtual UIColor TextColor { get; set; }
		public virtual UIFont Font { get; set; }
		public virtual nint Lines { get; set; } = 1;
	}

	public partial class UIButton : UIControl
	{
		readonly Dictionary<UIControlState, string> titles = new Dictionary<UIControlState, string>();

		public UIButton() { }
		public UIButton(CGRect frame) : base(frame) { }

		public UILabel TitleLabel { get; } = new UILabel();
		public string CurrentTitle => Title(Selected ? UIControlState.Selected : UIControlState.Normal) ?? Title(UIControlState.Normal);

		public void SetTitle(string title, UIControlState forState)
		{
			titles[forState] = title;
			if (forState == UIControlState.Normal) TitleLabel.Text = title;
		}

		public string Title(UIControlState state) => titles.TryGetValue(state, out var t) ? t : null;
	}

	public partial class UITextField : UIControl
	{
		public UITextField() { }
		public UITextField(CGRect frame) : base(frame) { }
		public virtual string Text { get; set; }
		public virtual string Placeholder { get; set; }
		public virtual UIColor TextColor { get; set; }
		public virtual UIFont Font { get; set; }
		public virtual UIView LeftView { get; set; }
	}

	public partial class UITextView : UIView
	{
		public UITextView() { }
		public UITextView(CGRect frame) : base(frame) { }
		public virtual string Text { get; set; }
		public virtual UIColor TextColor { get; set; }
		public virtual UIFont Font { get; set; }
		public virtual bool Editable { get; set; } = true;
	}

	public partial class UIBarItem : NSObject
	{
		public virtual string Title { get; set; }
		public virtual bool Enabled { get; set; } = true;
		public virtual nint Tag { get; set; }
	}

	public partial class UIBarButtonItem : UIBarItem
	{
		public UIBarButtonItem() { }
		public UIBarButtonItem(string title, UIBarButtonItemStyle style, EventHandler handler) { Title = title; Style = style; if (handler != null) Clicked += handler; }
		public UIBarButtonItem(UIBarButtonSystemItem systemItem, EventHandler handler) { SystemItem = systemItem; if (handler != null) Clicked += handler; }
		public UIBarButtonItem(UIView customView) { CustomView = customView; }

		public UIBarButtonItemStyle Style { get; set; }
		public UIBarButtonSystemItem SystemItem { get; }
		public UIView CustomView { get; set; }
		public event EventHandler Clicked;

		/// <summary>Raises Clicked, as a tap would.</summary>
		public void SendClicked() => Clicked?.Invoke(this, EventArgs.Empty);
	}

	public enum UIBarButtonItemStyle { Plain, Bordered, Done }
	public enum UIBarButtonSystemItem { Done, Cancel, Edit, Save, Add, FlexibleSpace, FixedSpace, Compose, Reply, Action, Organize, Bookmarks, Search, Refresh, Stop, Camera, Trash, Play, Pause, Rewind, FastForward, Undo, Redo }

	public partial class UIToolbar : UIView
	{
		public UIToolbar() { }
		public UIToolbar(CGRect frame) : base(frame) { }
		public virtual UIBarButtonItem[] Items { get; set; }
		public void SetItems(UIBarButtonItem[] items, bool animated) => Items = items;
	}

	public partial class UIWindow : UIView
	{
		public UIWindow() { }
		public UIWindow(CGRect frame) : base(frame) { }
		public virtual UIViewController RootViewController { get; set; }

		/// <summary>Shows the root view controller (its view is made) and prints one line: its type and title.</summary>
		public void MakeKeyAndVisible()
		{
			UIApplication.SharedApplication.KeyWindow = this;
			var _ = RootViewController?.View;
			Console.WriteLine("[window] " + UIViewController.Describe(RootViewController));
		}
	}

	public partial class UIScreen : NSObject
	{
		public static UIScreen MainScreen { get; } = new UIScreen();
		public CGRect Bounds => UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone ? new CGRect(0, 0, 375, 667) : new CGRect(0, 0, 1024, 768);
		public CGRect ApplicationFrame => Bounds;
		public nfloat Scale => 2f;
	}

	public partial class UIViewController : UIResponder
	{
		UIView view;

		public UIViewController() { }
		public UIViewController(string nibName, NSBundle bundle) { NibName = nibName; NibBundle = bundle; }

		public string NibName { get; }
		public NSBundle NibBundle { get; }
		public virtual string Title { get; set; }
		public bool IsViewLoaded => view != null;

		/// <summary>Made on first access: LoadView, then ViewDidLoad.</summary>
		public virtual UIView View {
			get {
				if (view == null) {
					LoadView();
					if (view == null) view = new UIView(UIScreen.MainScreen.Bounds);
					ViewDidLoad();
				}
				return view;
			}
			set => view = value;
		}

		public virtual void LoadView()
		{
			bool loaded = false;
			LoadViewFromNib(ref loaded);
			if (!loaded) view = new UIView(UIScreen.MainScreen.Bounds);
		}

		partial void LoadViewFromNib(ref bool loaded);
		public virtual void ViewDidLoad() { }
		public virtual void ViewWillAppear(bool animated) { }
		public virtual void ViewDidAppear(bool animated) { }
		public virtual void ViewWillDisappear(bool animated) { }
		public virtual void ViewDidDisappear(bool animated) { }
		public virtual void DidReceiveMemoryWarning() { }

		public UIViewController PresentedViewController { get; private set; }
		public UIViewController PresentingViewController { get; private set; }

		/// <summary>Keeps the presented controller and prints one line with its type and title.</summary>
		public virtual void PresentViewController(UIViewController controller, bool animated, Action completionHandler)
		{
			PresentedViewController = controller;
			controller.PresentingViewController = this;
			var _ = controller.View;
			Console.WriteLine("[present] " + Describe(controller));
			controller.ViewWillAppear(animated);
			controller.ViewDidAppear(animated);
			completionHandler?.Invoke();
		}

		public virtual void DismissViewController(bool animated, Action completionHandler)
		{
			var target = PresentedViewController != null ? this : PresentingViewController;
			var dismissed = target?.PresentedViewController;
			if (dismissed != null) {
				dismissed.ViewWillDisappear(animated);
				dismissed.PresentingViewController = null;
				target.PresentedViewController = null;
				dismissed.ViewDidDisappear(animated);
			}
			completionHandler?.Invoke();
		}

		internal static string Describe(UIViewController controller) =>
			controller == null ? "(none)" : controller.GetType().FullName + (string.IsNullOrEmpty(controller.Title) ? "" : " \"" + controller.Title + "\"");
	}
}

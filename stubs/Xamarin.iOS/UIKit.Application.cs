// Stand-in for Xamarin.iOS: UIKit's application, its delegate and main loop, the window, screen and device. A plain stand-in of
// the device and its OS: UIApplication.Main creates the registered delegate, calls FinishedLaunching and runs the
// main loop, which runs what is posted to the main thread; showing the window prints one line. The device idiom
// is iPad unless a setting says phone.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.ExceptionServices;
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

		/// <summary>Runs the action on the main loop and waits for it; with no loop running (an app that has ended,
		/// between a test's parts) nothing would ever run it, so the caller runs it as the main thread.</summary>
		public void Send(Action action)
		{
			if (IsMainThread || loops == 0) { action(); return; }
			using (var done = new ManualResetEventSlim()) {
				ExceptionDispatchInfo error = null;
				Post(() => { try { action(); } catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); } finally { done.Set(); } });
				done.Wait();
				error?.Throw();
			}
		}

		CancellationTokenSource running;
		int loops;

		/// <summary>Ends the Run that is going on (a test ends a started app this way).</summary>
		public void Stop() => running?.Cancel();

		/// <summary>Makes the calling thread the main thread and runs what is posted until the token is cancelled or Stop is called.</summary>
		public void Run(CancellationToken token = default(CancellationToken))
		{
			var stop = running = new CancellationTokenSource();
			token = CancellationTokenSource.CreateLinkedTokenSource(token, stop.Token).Token;
			int previous = mainThreadId;
			mainThreadId = Thread.CurrentThread.ManagedThreadId;
			Interlocked.Increment(ref loops);
			try {
				while (!token.IsCancellationRequested) {
					if (queue.TryTake(out var action, Timeout.Infinite, token))
						action();
				}
			} catch (OperationCanceledException) {
			} finally {
				Interlocked.Decrement(ref loops);
				// the thread that was the main thread before the loop ran is the main thread again
				mainThreadId = previous;
			}
		}
	}

	public partial class UIApplication : UIResponder
	{
		/// <summary>iOS opens the app with a link (`open URL`): one line, as for other URLs, then the delegate's open-URL entry.</summary>
		static UIApplication() => DeviceConsole.AddCommand("open", url => {
			DeviceConsole.Out.WriteLine("Open URL: {0}", url);
			(SharedApplication.Delegate as UIApplicationDelegate)?.OpenUrl(SharedApplication, new NSUrl(url), new NSDictionary());
		});

		public static MainLoop MainLoop { get; } = new MainLoop();

		public static UIApplication SharedApplication { get; } = new UIApplication();

		public IUIApplicationDelegate Delegate { get; set; }

		public UIWindow KeyWindow { get; internal set; }

		/// <summary>Creates the delegate class registered under <paramref name="delegateClassName"/> (the most
		/// derived one), calls FinishedLaunching, then runs the main loop. Called by the program's own Main, it reads
		/// the screen's commands from standard input (DeviceConsole) until their end, which ends the loop.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
			DeviceConsole.Clear();
			MainLoop.Post(() => appDelegate.FinishedLaunching(SharedApplication, new NSDictionary()));
			if (new System.Diagnostics.StackFrame(1).GetMethod() == System.Reflection.Assembly.GetEntryAssembly()?.EntryPoint)
				MainLoop.Post(() => DeviceConsole.Start(Console.In, Console.Out)); // once the loop runs, after the launch
			MainLoop.Run();
		}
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

	public partial class UIApplication
	{
		public static readonly NSString DidEnterBackgroundNotification = new NSString("UIApplicationDidEnterBackgroundNotification");
		public static readonly NSString WillEnterForegroundNotification = new NSString("UIApplicationWillEnterForegroundNotification");
	}

	public partial class UIApplication
	{
		public bool StatusBarHidden { get; set; }

		public void SetStatusBarHidden(bool hidden, bool animated) => StatusBarHidden = hidden;
	}

	public partial class UIApplication
	{
		/// <summary>True keeps the screen from locking; the stand-in keeps what is set.</summary>
		public bool IdleTimerDisabled { get; set; }
	}

	public partial interface IUIApplicationDelegate { }

	public partial class UIApplicationDelegate : UIResponder, IUIApplicationDelegate
	{
		public virtual UIWindow Window { get; set; }
		public virtual bool FinishedLaunching(UIApplication application, NSDictionary launchOptions) => true;
	}

	public partial class UIApplicationDelegate
	{
		public virtual void OnActivated(UIApplication application) { }
		public virtual void DidEnterBackground(UIApplication application) { }
		public virtual void WillTerminate(UIApplication application) { }
		public virtual void ReceivedLocalNotification(UIApplication application, UILocalNotification notification) { }
		public virtual bool OpenUrl(UIApplication app, NSUrl url, NSDictionary options) => false;
	}

	public partial class UIResponder : NSObject
	{
	}

	public partial class UIResponder
	{
		public virtual void TouchesBegan(NSSet touches, UIEvent evt) { }
		public virtual void TouchesMoved(NSSet touches, UIEvent evt) { }
		public virtual void TouchesEnded(NSSet touches, UIEvent evt) { }
	}

	public partial class UIResponder
	{
		public virtual bool IsFirstResponder { get; private set; }
		public virtual bool BecomeFirstResponder() => IsFirstResponder = true;
		public virtual bool ResignFirstResponder() { IsFirstResponder = false; return true; }
	}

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
	}

	public partial class UIDevice
	{
		const string VendorIdKey = "UIDevice.IdentifierForVendor";

		/// <summary>
		/// Made once for this machine and kept in the user defaults, so it stays the same between
		/// runs as on a device.
		/// </summary>
		public NSUuid IdentifierForVendor
		{
			get
			{
				var defaults = NSUserDefaults.StandardUserDefaults;
				if (defaults.StringForKey(VendorIdKey) == null)
					defaults.SetString(Guid.NewGuid().ToString().ToUpperInvariant(), VendorIdKey);
				return new NSUuid(defaults.StringForKey(VendorIdKey));
			}
		}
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

	public partial class UIScreen : NSObject
	{
		public static UIScreen MainScreen { get; } = new UIScreen();
		public CGRect Bounds => UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone ? new CGRect(0, 0, 375, 667) : new CGRect(0, 0, 1024, 768);
		public CGRect ApplicationFrame => Bounds;
		public nfloat Scale => 2f;
	}

	public enum UIUserInterfaceIdiom { Unspecified = -1, Phone = 0, Pad = 1 }

	public enum UIInterfaceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeRight = 3, LandscapeLeft = 4 }

	/// <summary>A notification scheduled on the device.</summary>
	public partial class UILocalNotification : NSObject
	{
		public string AlertTitle { get; set; }
		public string AlertBody { get; set; }
	}

	public partial class UIEvent : NSObject
	{
	}

	/// <summary>One finger on the screen, at a point of a view.</summary>
	public partial class UITouch : NSObject
	{
		public UITouch(UIView view, CGPoint location) { View = view; Location = location; }
		public UIView View { get; }
		public CGPoint Location { get; }
		public CGPoint LocationInView(UIView view) => Location;
	}

	public partial class UIWindow : UIView
	{
		public UIWindow() { }
		public UIWindow(CGRect frame) : base(frame) { }
		UIViewController rootViewController;
		bool visible;

		/// <summary>A root set on a window shown takes the screen from the last one (the appearance calls).</summary>
		public virtual UIViewController RootViewController {
			get => rootViewController;
			set {
				var root = rootViewController;
				rootViewController = value;
				if (visible) UIViewController.Swap(root, value, false);
			}
		}

		/// <summary>The root of the window, once it shows.</summary>
		internal UIViewController ShownRoot => visible ? rootViewController : null;

		/// <summary>
		/// Shows the root view controller (its view is made) and prints one line: its type and title. As on iOS, the root
		/// appears at the next turn of the main loop, unless by then a controller presented over it covers it or another
		/// window is shown.
		/// </summary>
		public void MakeKeyAndVisible()
		{
			// another window on top: what was shown over the last one is under it
			if (UIApplication.SharedApplication.KeyWindow != this)
				DeviceConsole.Clear();
			UIApplication.SharedApplication.KeyWindow = this;
			var _ = RootViewController?.View;
			Console.WriteLine("[window] " + UIViewController.Describe(RootViewController));
			UIApplication.MainLoop.Post(() => {
				if (UIApplication.SharedApplication.KeyWindow != this) return;
				visible = true;
				if (rootViewController?.PresentedViewController == null) UIViewController.Swap(null, rootViewController, false);
			});
		}
	}
}

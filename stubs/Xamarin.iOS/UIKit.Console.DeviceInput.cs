// Stand-in for Xamarin.iOS: the device's camera and photo library, its touch screen under a finger that draws, its
// microphone and the user's answer to the calendar permission, fed from the console:
// `photo FILE` hands the picture FILE to the image picker on the screen (as taking or choosing it would),
// `draw NAME x,y x,y ...` draws one stroke through the points (in the view's coordinates) on the view NAME,
// `slider NAME VALUE` moves the slider NAME to VALUE (within its range),
// `record FILE` hands the sound file FILE to the audio recorder that is recording (as speaking and stopping would),
// `calendar grant|refuse` is the user's answer to the app's calendar access request from now on.
using System;
using System.IO;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public partial class UIImagePickerController
	{
		/// <summary>The picker shown last and still on the screen: the one `photo` hands its picture.</summary>
		internal static UIImagePickerController Showing { get; private set; }

		public override void ViewDidAppear(bool animated)
		{
			base.ViewDidAppear(animated);
			Showing = this;
		}

		public override void ViewDidDisappear(bool animated)
		{
			base.ViewDidDisappear(animated);
			if (Showing == this)
				Showing = null;
		}
	}

	static class DeviceInputCommands
	{
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void AddCommands()
		{
			DeviceConsole.AddCommand("photo", args => {
				var file = args.Trim('"');
				if (UIImagePickerController.Showing == null) DeviceConsole.Out.WriteLine("photo: no image picker on the screen");
				else if (!File.Exists(file)) DeviceConsole.Out.WriteLine("photo: no file \"{0}\"", file);
				else UIImagePickerController.Showing.Pick(new UIImage(Path.GetFullPath(file)));
			});
			DeviceConsole.AddCommand("draw", Draw);
			DeviceConsole.AddCommand("slider", args => {
				var parts = args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 2 && DeviceConsole.OnScreen(parts[0].Trim('"')) is UISlider slider
					&& float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var value)) {
					slider.Value = Math.Max(slider.MinValue, Math.Min(slider.MaxValue, value));
					slider.SendActionForControlEvents(UIControlEvent.ValueChanged);
				} else DeviceConsole.Out.WriteLine("slider: NAME VALUE (a slider on the screen and a number, \"{0}\")", args);
			});
			DeviceConsole.AddCommand("record", args => {
				var file = args.Trim('"');
				var recorder = AVFoundation.AVAudioRecorder.Recording;
				if (recorder == null) DeviceConsole.Out.WriteLine("record: no recorder is recording");
				else if (!File.Exists(file)) DeviceConsole.Out.WriteLine("record: no file \"{0}\"", file);
				else recorder.Feed(file);
			});
			DeviceConsole.AddCommand("calendar", args => {
				if (args == "grant" || args == "refuse") EventKit.EKEventStore.AccessGranted = args == "grant";
				else DeviceConsole.Out.WriteLine("calendar: grant|refuse (\"{0}\")", args);
			});
		}

		/// <summary>A finger put down on the first point, moved through the others and lifted.</summary>
		static void Draw(string args)
		{
			var words = args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			var view = words.Length == 0 ? null : DeviceConsole.OnScreen(words[0].Trim('"')) as UIView;
			var points = words.Skip(1).Select(w => w.Split(',')).Select(p => p.Length == 2 && float.TryParse(p[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var x)
				&& float.TryParse(p[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var y) ? new CGPoint(x, y) : (CGPoint?)null).ToList();
			if (view == null || points.Count == 0 || points.Contains(null)) {
				DeviceConsole.Out.WriteLine("draw: NAME x,y x,y ... (a view on the screen and points, \"{0}\")", args);
				return;
			}
			view.TouchesBegan(new NSSet(new UITouch(view, points[0].Value)), null);
			foreach (var point in points.Skip(1))
				view.TouchesMoved(new NSSet(new UITouch(view, point.Value)), null);
			view.TouchesEnded(new NSSet(new UITouch(view, points.Last().Value)), null);
		}
	}
}

// Stand-in for Xamarin.iOS: the CoreGraphics, CoreAnimation and AVFoundation members the UI library (005) calls.
// Nothing is drawn or played: contexts and layers keep their state, a player plays nothing unless fed.
using System;
using System.Collections.Generic;
using System.IO;
using CoreGraphics;
using Foundation;

namespace CoreGraphics
{
	public partial struct CGRect
	{
		public void Offset(nfloat dx, nfloat dy) { X += dx; Y += dy; }
		public void Inflate(nfloat x, nfloat y) { X -= x; Y -= y; Width += 2 * x; Height += 2 * y; }
	}

	public partial struct CGAffineTransform
	{
		public CGAffineTransform(nfloat xx, nfloat yx, nfloat xy, nfloat yy, nfloat x0, nfloat y0) { this.xx = xx; this.yx = yx; this.xy = xy; this.yy = yy; this.x0 = x0; this.y0 = y0; }
		public nfloat xx, yx, xy, yy, x0, y0;
		public static CGAffineTransform MakeIdentity() => new CGAffineTransform(1, 0, 0, 1, 0, 0);
		public static CGAffineTransform MakeRotation(nfloat angle) =>
			new CGAffineTransform((nfloat)Math.Cos(angle), (nfloat)Math.Sin(angle), (nfloat)(-Math.Sin(angle)), (nfloat)Math.Cos(angle), 0, 0);
		public static CGAffineTransform Multiply(CGAffineTransform a, CGAffineTransform b) =>
			new CGAffineTransform(a.xx * b.xx + a.yx * b.xy, a.xx * b.yx + a.yx * b.yy, a.xy * b.xx + a.yy * b.xy, a.xy * b.yx + a.yy * b.yy,
				a.x0 * b.xx + a.y0 * b.xy + b.x0, a.x0 * b.yx + a.y0 * b.yy + b.y0);
		/// <summary>The transform rotated by angle (radians) first.</summary>
		public static CGAffineTransform Rotate(CGAffineTransform transform, nfloat angle) => Multiply(MakeRotation(angle), transform);
	}

	public partial class CGPath { }

	public enum CGPathDrawingMode { Fill, EOFill, Stroke, FillStroke, EOFillStroke }

	public partial class CGColorSpace
	{
		public static CGColorSpace CreateDeviceRGB() => new CGColorSpace();
	}

	public partial class CGGradient
	{
		public CGGradient(CGColorSpace colorspace, nfloat[] components, nfloat[] locations) { Components = components; Locations = locations; }
		public nfloat[] Components { get; }
		public nfloat[] Locations { get; }
	}

	[Flags]
	public enum CGGradientDrawingOptions { None = 0, DrawsBeforeStartLocation = 1, DrawsAfterEndLocation = 2 }

	public partial class CGContext
	{
		readonly Stack<nfloat> states = new Stack<nfloat>();

		public CGColor FillColor { get; private set; }
		public nfloat LineWidth { get; private set; } = 1;
		public bool ShouldAntialias { get; private set; } = true;
		public bool AllowsAntialiasing { get; private set; } = true;

		public void SetFillColor(CGColor color) => FillColor = color;
		public void SetLineWidth(nfloat w) => LineWidth = w;
		public void SetShouldAntialias(bool shouldAntialias) => ShouldAntialias = shouldAntialias;
		public void SetAllowsAntialiasing(bool allowsAntialiasing) => AllowsAntialiasing = allowsAntialiasing;
		public void SaveState() => states.Push(LineWidth);
		public void RestoreState() { if (states.Count > 0) LineWidth = states.Pop(); }

		// Paths and painting: nothing is drawn.
		public void FillRect(CGRect rect) { }
		public void MoveTo(nfloat x, nfloat y) { }
		public void AddArcToPoint(nfloat x1, nfloat y1, nfloat x2, nfloat y2, nfloat radius) { }
		public void AddPath(CGPath path) { }
		public void ClosePath() { }
		public void Clip() { }
		public void DrawPath(CGPathDrawingMode mode) { }
		public void DrawLinearGradient(CGGradient gradient, CGPoint startPoint, CGPoint endPoint, CGGradientDrawingOptions options) { }
	}
}

namespace CoreAnimation
{
	public partial class CALayer
	{
		readonly Dictionary<string, CAAnimation> animations = new Dictionary<string, CAAnimation>();

		public nfloat ShadowRadius { get; set; } = 3;
		public CGColor ShadowColor { get; set; }
		public CGSize ShadowOffset { get; set; } = new CGSize(0, -3);
		public CGPath ShadowPath { get; set; }

		public void AddAnimation(CAAnimation animation, string key) => animations[key ?? Guid.NewGuid().ToString()] = animation;
		public void RemoveAllAnimations() => animations.Clear();
		public string[] AnimationKeys => animations.Count == 0 ? null : new List<string>(animations.Keys).ToArray();
	}

	public partial class CAAnimation : NSObject
	{
		public double Duration { get; set; }
		public float RepeatCount { get; set; }
		public bool AutoReverses { get; set; }
	}

	public partial class CABasicAnimation : CAAnimation
	{
		public static CABasicAnimation FromKeyPath(string path) => new CABasicAnimation { KeyPath = path };
		public string KeyPath { get; set; }
		public NSObject From { get; set; }
		public NSObject To { get; set; }
	}
}

namespace AVFoundation
{
	public partial class AVAudioSession
	{
		public const string CategoryPlayback = "AVAudioSessionCategoryPlayback";
		public event EventHandler BeginInterruption;
		public event EventHandler EndInterruption;

		/// <summary>Raises BeginInterruption or EndInterruption, as a call or alarm would.</summary>
		public void SendInterruption(bool began) => (began ? BeginInterruption : EndInterruption)?.Invoke(this, EventArgs.Empty);
	}

	public partial class AVStatusEventArgs : EventArgs
	{
		public AVStatusEventArgs(bool status) { Status = status; }
		public bool Status { get; }
	}

	/// <summary>A player of a local sound file: it loads when the file exists; nothing is heard.</summary>
	public partial class AVAudioPlayer : NSObject
	{
		AVAudioPlayer(NSUrl url) { Url = url; }

		public static AVAudioPlayer FromUrl(NSUrl url, out NSError error)
		{
			if (url != null && url.IsFileUrl && File.Exists(url.Path)) { error = null; return new AVAudioPlayer(url); }
			error = new NSError(new NSString("NSOSStatusErrorDomain"), 2003334207);
			return null;
		}

		public NSUrl Url { get; }
		public bool Playing { get; private set; }
		public double CurrentTime { get; set; }
		public double DeviceCurrentTime => Environment.TickCount / 1000.0;

		public bool PrepareToPlay() => true;
		public bool Play() => Playing = true;
		public bool PlayAtTime(double time) => Playing = true;
		public void Stop() => Playing = false;

		public event EventHandler<AVStatusEventArgs> FinishedPlaying;
		public event EventHandler BeginInterruption;
		public event EventHandler EndInterruption;

		/// <summary>Ends playback and raises FinishedPlaying, as reaching the end of the sound would.</summary>
		public void SendFinishedPlaying(bool successfully)
		{
			Playing = false;
			FinishedPlaying?.Invoke(this, new AVStatusEventArgs(successfully));
		}
	}
}

// Stand-in for Xamarin.iOS: CoreGraphics colours, contexts, paths and gradients. Nothing is drawn: a path keeps its points,
// a context keeps its stroke settings.
using System;
using System.Collections.Generic;

namespace CoreGraphics
{
	public partial class CGColor
	{
		public CGColor(UIKit.UIColor color) { Components = new[] { color.R, color.G, color.B, color.A }; }
		public nfloat[] Components { get; }
		public nfloat Alpha => Components[3];
	}

	public partial class CGColorSpace
	{
		public static CGColorSpace CreateDeviceRGB() => new CGColorSpace();
	}

	/// <summary>A drawing context: it keeps its state; nothing is drawn.</summary>
	public partial class CGContext : IDisposable
	{
		/// <summary>
		/// This releases nothing and leaves the context usable, unlike Xamarin.iOS, where Dispose
		/// releases the native context.
		/// </summary>
		public void Dispose() { }
	}

	public partial class CGContext
	{
		public CGLineCap LineCap { get; private set; }
		public CGLineJoin LineJoin { get; private set; }
		public CGColor StrokeColor { get; private set; }

		public void SetLineCap(CGLineCap cap) => LineCap = cap;
		public void SetLineJoin(CGLineJoin join) => LineJoin = join;
		public void SetStrokeColor(CGColor color) => StrokeColor = color;
		public void BeginPath() { }
		public void StrokePath() { }
	}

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
		/// <summary>
		/// Only the line width is pushed, so RestoreState brings back the width alone; colours,
		/// cap, join and antialiasing stay as last set, unlike CoreGraphics, which saves and
		/// restores the whole graphics state.
		/// </summary>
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

	public partial class CGContext
	{

		// Paths and painting: nothing is drawn.
		public void AddRect(CGRect rect) { }
		public void AddEllipseInRect(CGRect rect) { }
		public void AddLineToPoint(nfloat x, nfloat y) { }
		public void FillPath() { }
	}

	public partial class CGGradient
	{
		public CGGradient(CGColorSpace colorspace, nfloat[] components, nfloat[] locations) { Components = components; Locations = locations; }
		public nfloat[] Components { get; }
		public nfloat[] Locations { get; }
	}

	[Flags]
	public enum CGGradientDrawingOptions { None = 0, DrawsBeforeStartLocation = 1, DrawsAfterEndLocation = 2 }

	public enum CGLineCap { Butt, Round, Square }

	public enum CGLineJoin { Miter, Round, Bevel }

	public partial class CGPath
	{
		readonly List<List<CGPoint>> subpaths = new List<List<CGPoint>>();

		public bool IsEmpty => subpaths.Count == 0;

		public void MoveToPoint(CGPoint point) => subpaths.Add(new List<CGPoint> { point });

		public void AddLineToPoint(CGPoint point)
		{
			if (subpaths.Count == 0) MoveToPoint(point);
			else subpaths[subpaths.Count - 1].Add(point);
		}
	}

	public partial class CGPath { }

	public enum CGPathDrawingMode { Fill, EOFill, Stroke, FillStroke, EOFillStroke }
}

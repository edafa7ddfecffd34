// Stand-in for Xamarin.iOS: UIKit colours, fonts, bezier paths, string attributes and drawing contexts. Nothing is drawn;
// text is measured at 0.6 of the font size a character and 1.2 a line.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace UIKit
{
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

	public partial class UIColor
	{
		public static UIColor Purple => new UIColor(0.5f, 0f, 0.5f, 1f);
	}

	public partial class UIColor
	{
		/// <summary>
		/// A colour from the app's asset catalogues; the stand-in's bundle ships none, so every
		/// name is unknown and gives null, as on iOS for a missing name.
		/// </summary>
		public static UIColor FromName(string name) => null;
	}

	public partial class UIColor
	{
		public static UIColor LightTextColor => new UIColor(1f, 1f, 1f, 0.6f);
		/// <summary>
		/// The components are always opaque black; on iOS a pattern colour paints by tiling the
		/// image instead.
		/// </summary>
		public static UIColor FromPatternImage(UIImage image) => new UIColor(0f, 0f, 0f, 1f) { PatternImage = image };
		public UIImage PatternImage { get; private set; }

		public void GetRGBA(out nfloat red, out nfloat green, out nfloat blue, out nfloat alpha) { red = R; green = G; blue = B; alpha = A; }
		public void SetColor() { SetFill(); SetStroke(); }
		public void SetFill() { var c = UIGraphics.GetCurrentContext(); c?.SetFillColor(CGColor); }
		/// <summary>
		/// Empty body: no stroke colour reaches the current context, unlike UIKit, which sets it
		/// there as SetFill does the fill.
		/// </summary>
		public void SetStroke() { }
	}

	public partial class UIFont : NSObject
	{
		public UIFont(string name, nfloat size) { Name = name; PointSize = size; }
		public string Name { get; }
		public nfloat PointSize { get; }
		/// <summary>
		/// Any name gives a font, unlike iOS, which gives null for a font name it does not know.
		/// </summary>
		public static UIFont FromName(string name, nfloat size) => new UIFont(name, size);
		public static UIFont SystemFontOfSize(nfloat size) => new UIFont("System", size);
		public static UIFont BoldSystemFontOfSize(nfloat size) => new UIFont("System-Bold", size);
	}

	public partial class UIFont
	{
		public nfloat LineHeight => (nfloat)(PointSize * 1.2);
	}

	public partial class UIFont
	{
		public static UIFont SystemFontOfSize(nfloat size, UIFontWeight weight) => weight >= UIFontWeight.Semibold ? BoldSystemFontOfSize(size) : SystemFontOfSize(size);
	}

	public enum UIFontWeight { UltraLight, Thin, Light, Regular, Medium, Semibold, Bold, Heavy, Black }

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
		/// <summary>
		/// The image is blank, with only the pushed size; iOS returns what was drawn in the
		/// context.
		/// </summary>
		public static UIImage GetImageFromCurrentImageContext() => ImageSizes.Count > 0 ? new UIImage(ImageSizes.Peek()) : null;
		public static void EndImageContext() { if (ImageSizes.Count > 0) { ImageSizes.Pop(); PopContext(); } }
	}

	public partial class UIBezierPath : NSObject
	{
		UIBezierPath(CGRect bounds) { Bounds = bounds; }
		public static UIBezierPath FromRect(CGRect rect) => new UIBezierPath(rect);
		public static UIBezierPath FromRoundedRect(CGRect rect, nfloat cornerRadius) => new UIBezierPath(rect);
		public CGRect Bounds { get; }
		/// <summary>
		/// The path starts empty and is never built from Bounds or a corner radius; in UIKit it
		/// traces the shape.
		/// </summary>
		public CGPath CGPath { get; } = new CGPath();
		public void Fill() => UIGraphics.GetCurrentContext()?.AddPath(CGPath);
		public void Stroke() => UIGraphics.GetCurrentContext()?.AddPath(CGPath);
	}

	public partial class UIBezierPath
	{
		public nfloat LineWidth { get; set; } = 1f;
	}

	public partial class UIStringAttributes
	{
		public UIColor BackgroundColor { get; set; }
	}

	public partial class UIStringAttributes
	{
		public UIFont Font { get; set; }
		public UIColor ForegroundColor { get; set; }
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

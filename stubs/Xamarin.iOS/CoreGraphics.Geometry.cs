// Stand-in for Xamarin.iOS: CoreGraphics geometry (points, sizes, rects, affine transforms) and System.nfloat.
using System;
using System.Globalization;

namespace System
{
	/// <summary>Native float: a double here. Converts like the device's: implicitly from float, explicitly from double.</summary>
	[Serializable]
	public partial struct nfloat : IComparable<nfloat>, IEquatable<nfloat>, IFormattable
	{
		/// <summary>
		/// Every build here holds a double, whereas on a device nfloat is as wide as the native
		/// word, so a 32-bit build holds a float.
		/// </summary>
		readonly double v;
		public nfloat(double value) { v = value; }
		public nfloat(float value) { v = value; }

		public static readonly nfloat MaxValue = new nfloat(double.MaxValue);
		public static readonly nfloat MinValue = new nfloat(double.MinValue);
		public static readonly nfloat Epsilon = new nfloat(double.Epsilon);
		public static readonly nfloat NaN = new nfloat(double.NaN);

		public static implicit operator nfloat(float value) => new nfloat(value);
		public static implicit operator nfloat(int value) => new nfloat(value);
		public static implicit operator nfloat(long value) => new nfloat(value);
		public static explicit operator nfloat(double value) => new nfloat(value);
		public static implicit operator double(nfloat value) => value.v;
		public static explicit operator float(nfloat value) => (float)value.v;
		public static explicit operator int(nfloat value) => (int)value.v;
		public static explicit operator long(nfloat value) => (long)value.v;

		public static nfloat operator +(nfloat a, nfloat b) => new nfloat(a.v + b.v);
		public static nfloat operator -(nfloat a, nfloat b) => new nfloat(a.v - b.v);
		public static nfloat operator *(nfloat a, nfloat b) => new nfloat(a.v * b.v);
		public static nfloat operator /(nfloat a, nfloat b) => new nfloat(a.v / b.v);
		public static nfloat operator %(nfloat a, nfloat b) => new nfloat(a.v % b.v);
		public static nfloat operator -(nfloat a) => new nfloat(-a.v);
		public static nfloat operator ++(nfloat a) => new nfloat(a.v + 1);
		public static nfloat operator --(nfloat a) => new nfloat(a.v - 1);
		public static bool operator ==(nfloat a, nfloat b) => a.v == b.v;
		public static bool operator !=(nfloat a, nfloat b) => a.v != b.v;
		public static bool operator <(nfloat a, nfloat b) => a.v < b.v;
		public static bool operator >(nfloat a, nfloat b) => a.v > b.v;
		public static bool operator <=(nfloat a, nfloat b) => a.v <= b.v;
		public static bool operator >=(nfloat a, nfloat b) => a.v >= b.v;

		public static bool IsNaN(nfloat f) => double.IsNaN(f.v);
		public int CompareTo(nfloat other) => v.CompareTo(other.v);
		public bool Equals(nfloat other) => v.Equals(other.v);
		public override bool Equals(object obj) => obj is nfloat f && Equals(f);
		public override int GetHashCode() => v.GetHashCode();
		public override string ToString() => v.ToString(CultureInfo.CurrentCulture);
		public string ToString(string format) => v.ToString(format);
		public string ToString(string format, IFormatProvider provider) => v.ToString(format, provider);
	}
}

namespace CoreGraphics
{
	[Serializable]
	public partial struct CGPoint : IEquatable<CGPoint>
	{
		public static readonly CGPoint Empty;
		public CGPoint(nfloat x, nfloat y) { X = x; Y = y; }
		public CGPoint(double x, double y) { X = (nfloat)x; Y = (nfloat)y; }
		public nfloat X { get; set; }
		public nfloat Y { get; set; }
		public bool IsEmpty => X == 0 && Y == 0;
		public static bool operator ==(CGPoint a, CGPoint b) => a.Equals(b);
		public static bool operator !=(CGPoint a, CGPoint b) => !a.Equals(b);
		public bool Equals(CGPoint o) => X == o.X && Y == o.Y;
		public override bool Equals(object obj) => obj is CGPoint p && Equals(p);
		public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode() * 31;
		public override string ToString() => $"{{X={X}, Y={Y}}}";
	}

	[Serializable]
	public partial struct CGRect : IEquatable<CGRect>
	{
		public static readonly CGRect Empty;
		public CGRect(nfloat x, nfloat y, nfloat width, nfloat height) { X = x; Y = y; Width = width; Height = height; }
		public CGRect(double x, double y, double width, double height) : this((nfloat)x, (nfloat)y, (nfloat)width, (nfloat)height) { }
		public CGRect(CGPoint location, CGSize size) : this(location.X, location.Y, size.Width, size.Height) { }
		public nfloat X { get; set; }
		public nfloat Y { get; set; }
		public nfloat Width { get; set; }
		public nfloat Height { get; set; }
		public nfloat Left => X;
		public nfloat Top => Y;
		public nfloat Right => X + Width;
		public nfloat Bottom => Y + Height;
		public nfloat GetMinX() => X;
		public nfloat GetMinY() => Y;
		public nfloat GetMaxX() => X + Width;
		public nfloat GetMaxY() => Y + Height;
		public nfloat GetMidX() => X + Width / 2;
		public nfloat GetMidY() => Y + Height / 2;
		public CGPoint Location { get => new CGPoint(X, Y); set { X = value.X; Y = value.Y; } }
		public CGSize Size { get => new CGSize(Width, Height); set { Width = value.Width; Height = value.Height; } }
		public bool IsEmpty => Width <= 0 || Height <= 0;
		public bool Contains(CGPoint p) => p.X >= X && p.X < X + Width && p.Y >= Y && p.Y < Y + Height;
		public static bool operator ==(CGRect a, CGRect b) => a.Equals(b);
		public static bool operator !=(CGRect a, CGRect b) => !a.Equals(b);
		public bool Equals(CGRect o) => X == o.X && Y == o.Y && Width == o.Width && Height == o.Height;
		public override bool Equals(object obj) => obj is CGRect r && Equals(r);
		public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode() * 31 ^ Width.GetHashCode() * 17 ^ Height.GetHashCode() * 7;
		public override string ToString() => $"{{X={X},Y={Y},Width={Width},Height={Height}}}";
	}

	public partial struct CGRect
	{
		public void Offset(nfloat dx, nfloat dy) { X += dx; Y += dy; }
		public void Inflate(nfloat x, nfloat y) { X -= x; Y -= y; Width += 2 * x; Height += 2 * y; }
	}

	[Serializable]
	public partial struct CGSize : IEquatable<CGSize>
	{
		public static readonly CGSize Empty;
		public CGSize(nfloat width, nfloat height) { Width = width; Height = height; }
		public CGSize(double width, double height) { Width = (nfloat)width; Height = (nfloat)height; }
		public nfloat Width { get; set; }
		public nfloat Height { get; set; }
		public bool IsEmpty => Width == 0 && Height == 0;
		public static bool operator ==(CGSize a, CGSize b) => a.Equals(b);
		public static bool operator !=(CGSize a, CGSize b) => !a.Equals(b);
		public bool Equals(CGSize o) => Width == o.Width && Height == o.Height;
		public override bool Equals(object obj) => obj is CGSize s && Equals(s);
		public override int GetHashCode() => Width.GetHashCode() ^ Height.GetHashCode() * 31;
		public override string ToString() => $"{{Width={Width}, Height={Height}}}";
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

	public partial struct CGAffineTransform
	{
		public static CGAffineTransform MakeScale(nfloat sx, nfloat sy) => new CGAffineTransform(sx, 0, 0, sy, 0, 0);
	}
}

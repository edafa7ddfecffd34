// Stand-in for UIKit (Xamarin.iOS): what the bin list screen (002 BinSerialTracking) calls: a table's
// section header and footer heights and the row at a point of its row layout, and a point carried from one
// view's coordinates to another's through their frames. Nothing is drawn.
using System;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public partial class UIView
	{
		/// <summary>The point, given in this view's coordinates, in <paramref name="toView"/>'s (the window's when null).</summary>
		public CGPoint ConvertPointToView(CGPoint point, UIView toView)
		{
			nfloat x = point.X, y = point.Y;
			for (var v = this; v != null; v = v.Superview) { x += v.Frame.X; y += v.Frame.Y; }
			for (var v = toView; v != null; v = v.Superview) { x -= v.Frame.X; y -= v.Frame.Y; }
			return new CGPoint(x, y);
		}
	}

	public partial class UITableView
	{
		public virtual nfloat SectionHeaderHeight { get; set; } = 22;
		public virtual nfloat SectionFooterHeight { get; set; } = 22;

		/// <summary>The row at the point, with each section laid out as its header, its rows of RowHeight and its footer; null outside the rows.</summary>
		public NSIndexPath IndexPathForRowAtPoint(CGPoint point)
		{
			nfloat y = 0;
			for (nint s = 0; s < NumberOfSections(); s++) {
				y += SectionHeaderHeight;
				for (nint r = 0; r < NumberOfRowsInSection(s); r++, y += RowHeight)
					if (point.Y >= y && point.Y < y + RowHeight)
						return NSIndexPath.FromRowSection(r, s);
				y += SectionFooterHeight;
			}
			return null;
		}
	}
}

// Stand-in for Xamarin.iOS: the CoreGraphics members the app's signature view calls (002). A path keeps its points;
// a context keeps its stroke settings; nothing is drawn.
using System.Collections.Generic;

namespace CoreGraphics
{
	public enum CGLineCap { Butt, Round, Square }
	public enum CGLineJoin { Miter, Round, Bevel }

	public partial class CGPath
	{
		readonly List<List<CGPoint>> subpaths = new List<List<CGPoint>>();

		public bool IsEmpty => subpaths.Count == 0;
		public IReadOnlyList<List<CGPoint>> Subpaths => subpaths;

		public void MoveToPoint(CGPoint point) => subpaths.Add(new List<CGPoint> { point });

		public void AddLineToPoint(CGPoint point)
		{
			if (subpaths.Count == 0) MoveToPoint(point);
			else subpaths[subpaths.Count - 1].Add(point);
		}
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
}

/*
 * Draws GPS overlay content into a map renderer's graphics context. DrawMapRect marks each event
 * of the overlay with a filled square, and DrawTrailOnMap strokes a line through a list of points
 * with a dot on each. Both pass longitude as x and latitude as y to the converter's GeoToPixel,
 * which rewrites them in place as pixel positions. The fill colour is whatever the context
 * currently has set.
 */
using System;
using System.Collections.Generic;
using CoreGraphics;
using MapKit;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.Model.Location;
using System.Linq;

// Based On https://developer.apple.com/library/ios/documentation/MapKit/Reference/MKOverlayPathRenderer_Class/Reference/Reference.html#//apple_ref/occ/clm/MKOverlayPathRenderer/strokeColor

namespace Dalvaria.WasteOnBoard.UILib.GpsTrail
{
	public class GpsTrailOverlayPainter
	{
		private const double MinPointDelta = 5.0;
		private readonly GpsTrailOverlay _overlay;

		/// <summary>
		/// Turns geographic coordinates into pixel positions in the context.
		/// </summary>
		private readonly IMapPointConverter _converter;
		static readonly float Scale = Convert.ToSingle (UIKit.UIScreen.MainScreen.Scale);

		public GpsTrailOverlayPainter (GpsTrailOverlay overlay, IMapPointConverter converter)
		{
			_overlay = overlay;
			_converter = converter;
		}

		/// <summary>
		/// The square's side is twice the road width at this zoom. A width of 4 gives an 8x8 square
		/// from x-3.5 to x+4.5, so it sits half a pixel right of and below the point. Each square
		/// is filled as its own path.
		/// </summary>
		public void DrawMapRect (MKMapRect mapRect, nfloat zoomScale, CGContext context)
		{
			foreach (var mapEvent in _overlay.Events) {
				var lineWidth = MKOverlayView.MKRoadWidthAtZoomScale (zoomScale);
				// Coordinates are narrowed to float before conversion.
				var x = Convert.ToSingle (mapEvent.Location.Longitude);
				var y = Convert.ToSingle (mapEvent.Location.Latitude);

				_converter.GeoToPixel (ref x, ref y);
				var rect = new CGRect (x - lineWidth + 0.5, y - lineWidth + 0.5, 2 * lineWidth, 2 * lineWidth);
                context.AddRect (rect);
				context.FillPath ();
			}
		}

		private static void DrawEvents (CGContext context, IEnumerable<CGRect> eventRects, CGColor color)
		{
			context.SetStrokeColor (color);
			context.SetFillColor (color);

			foreach (var eventRect in eventRects) {
                context.AddEllipseInRect (eventRect);
                context.FillPath ();
			}

			context.SetStrokeColor (UIKit.UIColor.Blue.CGColor);
			context.SetFillColor (UIKit.UIColor.Blue.CGColor);
		}

		private static void DrawFullGpsTrail (Track gpsTrail, MKMapRect mapRect, nfloat zoomScale, IMapPointConverter converter, nfloat lineWidth, CGContext context)
		{
			var points = gpsTrail.Points;
			var strokeColor = UIKit.UIColor.Blue.CGColor;

			if (points.Count < 2)
				return;

			context.SetStrokeColor (strokeColor);

			lineWidth = lineWidth / zoomScale;
			context.SetLineWidth (lineWidth);

			var p1 = points [0];
			var pLast = p1;

			for (int index = 1; index < points.Count; index++) {
				var p2 = points [index];
				var d = GpsUtil.DistanceBetweenPoints (pLast.Location, p2.Location);
                var z = (int)p2.Location.Altitude;

				if (d < MinPointDelta && index != points.Count - 1)
					continue;

				pLast = p2;

				var x1 = Convert.ToSingle (p1.Location.Longitude);
				var y1 = Convert.ToSingle (p1.Location.Latitude);
				var x2 = Convert.ToSingle (p2.Location.Longitude);
				var y2 = Convert.ToSingle (p2.Location.Latitude);

                if (z > 254 || z < 1) 
				{
					DrawTrailOnMap (new GpsPoint[] { p1, p2 }, mapRect, converter, zoomScale, lineWidth, context, UIKit.UIColor.Gray.CGColor);
				} else {
					converter.GeoToPixel (ref x1, ref y1);
					converter.GeoToPixel (ref x2, ref y2);

					context.MoveTo (x1, y1);
					context.AddLineToPoint (x2, y2);
					context.StrokePath ();
				
					p1 = p2;
				}
			}
		}

		/// <summary>
		/// Fewer than two points draws nothing. The first point only moves the pen; each later
		/// point strokes a segment from the previous one, and every point gets a filled 10x10 dot
		/// centred on it.
		/// </summary>
		public static void DrawTrailOnMap (IReadOnlyList<GpsPoint> points, MKMapRect mapRect, IMapPointConverter converter, nfloat zoomScale, nfloat lineWidth, CGContext context, CGColor strokeColor)
		{
			var i=0;

			if (points.Count < 2)
				return;
			
			context.SetStrokeColor (strokeColor);
			// lineWidth is used as given; zoomScale does not change it here.
			context.SetLineWidth (lineWidth);

			foreach (var point in points) {

					var x = Convert.ToSingle (point.Location.Longitude);
					var y = Convert.ToSingle (point.Location.Latitude);

					converter.GeoToPixel (ref x, ref y);

					if (i == 0) {
						context.MoveTo (x, y);
					} else {
		                context.AddLineToPoint (x, y);
						context.StrokePath ();
					}
					context.AddEllipseInRect (new CGRect (x - 5, y - 5, 10, 10));
					context.FillPath ();
					// Stroking and filling consume the current path, so this MoveTo restarts the
					// next segment from this point.
					context.MoveTo (x, y);
				i++;
			}
		}
	}
}

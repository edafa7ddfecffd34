/*
 * Draws turn-instruction markers for a TurnInstructionOverlay. The full track's instruction events
 * are drawn first, as filled squares in the context's current fill colour. The instruction events
 * of the replayer's current points follow, as orange circles. Positions go through the converter's
 * GeoToPixel, with longitude as x and latitude as y.
 */
using System;
using System.Collections.Generic;
using CoreGraphics;
using MapKit;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib.GpsTrail
{
	public class TurnInstructionPainter
	{
		static float s_scale;

		readonly TurnInstructionOverlay m_overlay;

		readonly IMapPointConverter m_converter;

		static TurnInstructionPainter()
		{
			TurnInstructionPainter.s_scale = (float)UIScreen.MainScreen.Scale;
		}

		public TurnInstructionPainter(TurnInstructionOverlay overlay, IMapPointConverter converter)
		{
			m_overlay = overlay;
			m_converter = converter;
		}

		public void DrawMapRect(MKMapRect mapRect, nfloat zoomScale, CGContext context)
		{
			foreach (var ev in m_overlay.GpsTrail.InstructionEvents) {
				var width = MKOverlayView.MKRoadWidthAtZoomScale (zoomScale);

				var x = (float)ev.Location.Longitude;
				var y = (float)ev.Location.Latitude;

				m_converter.GeoToPixel (ref x, ref y);
				// The side is twice the road width at this zoom, shifted half a pixel; a width of
				// 4 gives an 8x8 square starting at x-3.5.
				var rect = new CGRect (x - width + 0.5f, y - width + 0.5f, 2 * width, 2 * width);

                context.AddRect (rect);   
				context.FillPath();
			}

			// A temporary Track holding only the replayer's current points is built so that its
			// InstructionEvents can be read.
			var points = m_overlay.TrackReplayer.CurrentTrackPoints;
			Track t = new Track ();
			t.Points = points;
			var eventRects = new List<CGRect>();

			foreach(var ev in t.InstructionEvents){
				var width = MKOverlayView.MKRoadWidthAtZoomScale(zoomScale);
				var x = (float)ev.Location.Longitude;
				var y = (float)ev.Location.Latitude;

				m_converter.GeoToPixel(ref x, ref y);
				var rect = new CGRect(x - width + 0.5f, y - width + 0.5f, 2 * width, 2 * width);
				eventRects.Add(rect);

			}
			DrawEvents(context, eventRects, UIColor.Orange.CGColor);
		}

		/// <summary>
		/// Sets both colours, fills each circle as its own path, and leaves blue selected for later
		/// drawing in the same context.
		/// </summary>
		void DrawEvents(CGContext context, List < CGRect > eventRects, CGColor color)
		{
			context.SetStrokeColor(color);
			context.SetFillColor(color);

           
			foreach(var eventRect in eventRects)
			{
                context.AddEllipseInRect (eventRect);
                context.FillPath();
			}

			context.SetStrokeColor(UIKit.UIColor.Blue.CGColor);
			context.SetFillColor(UIKit.UIColor.Blue.CGColor);
		}
	}
}

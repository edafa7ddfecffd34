/*
 * Draws one square dot per job of a job list overlay onto a map context, coloured by job status.
 * DrawMapRect converts each job's coordinates to a drawing point through the supplied converter
 * and sorts the squares into lists by status. DrawDots then fills and strokes each list as one
 * path in its colour, all inside a saved and restored graphics state.
 */
using System;
using System.Collections.Generic;
using CoreGraphics;
using CoreLocation;
using MapKit;
using Dalvaria.WasteOnBoard.UILib.GpsTrail;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Map.Residential
{
    public class JobListOverlayPainter
    {
        static readonly float s_scale = 2.0f;

        static readonly CGColor s_colorUncompleted = UIColor.Purple.CGColor;
        static readonly CGColor s_colorFailed      = UIColor.Red.CGColor;
        static readonly CGColor s_colorCompleted   = UIColor.Green.CGColor;
        static readonly CGColor s_colorRemoved     = UIColor.Black.CGColor;

        readonly JobListOverlay m_overlay;
        readonly IMapPointConverter m_pointConverter;

        public JobListOverlayPainter (JobListOverlay overlay, IMapPointConverter converter)
        {
            m_overlay = overlay;
            m_pointConverter = converter;
        }

        /// <summary>
        /// Every job is drawn on each call; mapRect and zoomScale are not used, so the dot size
        /// does not change with zoom.
        /// </summary>
        public void DrawMapRect (MKMapRect mapRect, nfloat zoomScale, CGContext context)
        {
            context.SaveState ();

            var rectOncompleted = new List<CGRect>();
            var rectOnFailed    = new List<CGRect>();
            var rectUncompleted = new List<CGRect>();
            var rectRemoved      = new List<CGRect>();

            m_overlay.Jobs.ForEach(j => {
                // Each dot is a square 20 points wide (10 times the scale of 2) with its top-left
                // corner at the job's map point.
                var point = m_pointConverter.PointForMapPoint (MKMapPoint.FromCoordinate (new CLLocationCoordinate2D (j.GeoLatitude, j.GeoLongitude)));
                var rect = new CGRect (
                                point.X,
                                point.Y,
                                10 * s_scale,
                                10 * s_scale);

                JobStatus statusTyple = j.JobStatus;

                // For example, a Completed job goes to the green list, a RemovedByDispatcher job
                // to the black list, and a job with any other status to the red list.
                if (statusTyple == JobStatus.Completed)
                {
                    rectOncompleted.Add(rect);
                    return;
                }

                // Not-finished jobs are drawn in the failed colour; the uncompleted list is never
                // filled, so purple never appears.
                if (statusTyple != JobStatus.RemovedByDispatcher)
                {
                    rectOnFailed.Add(rect);
                    return;
                }

                if (statusTyple == JobStatus.RemovedByDispatcher)
                {
                    rectRemoved.Add(rect);
                    return;
                }
            });

            // Draw Dots
            DrawDots(context, rectOncompleted, s_colorCompleted);
            // The lists are drawn in this order, so where dots overlap a later colour covers an
            // earlier one, and removed jobs end up on top.
            DrawDots(context, rectOnFailed, s_colorFailed);
            DrawDots(context, rectUncompleted, s_colorUncompleted);
            DrawDots(context, rectRemoved, s_colorRemoved);

            // The save and restore pair keeps fill colour changes from reaching the caller's
            // context.
            context.RestoreState ();
        }

        void DrawDots (CGContext context, List<CGRect> rects, CGColor color)
        {
            context.SetFillColor (color);

            // All squares of one colour go into the current path and are drawn by one DrawPath
            // call, which also clears the path for the next colour.
            rects.ForEach(rect => context.AddRect (rect));

            // FillStroke also strokes, using the context's current stroke colour, which this
            // method does not set.
            context.DrawPath (CGPathDrawingMode.FillStroke);
        }
    }
}

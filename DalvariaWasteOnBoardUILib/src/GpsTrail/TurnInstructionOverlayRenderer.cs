using System;
using Foundation;
using UIKit;
using CoreGraphics;
using CoreLocation;
using MapKit;
using ObjCRuntime;

namespace Dalvaria.WasteOnBoard.UILib.GpsTrail
{
    /// <summary>
    /// Draws an MKPolyLine as an overlay to the MapKit map which it is added.
    /// </summary>
    public class TurnInstructionOverlayRenderer : MKOverlayRenderer, IMapPointConverter
    {
        /// <summary>
        /// MapKit may call this for several tiles at once on background threads, so draw only
        /// within mapRect and keep no shared state.
        /// </summary>
        public override void DrawMapRect (MKMapRect mapRect, System.nfloat zoomScale, CGContext context)
        {
        }
    }
}

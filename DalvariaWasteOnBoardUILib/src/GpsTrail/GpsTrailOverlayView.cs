/*
 * MKOverlayView subclass that implements IMapPointConverter and overrides DrawMapRect, which
 * MapKit calls with the map rectangle, zoom scale and graphics context.
 */
using CoreGraphics;
using Foundation;
using System;
using MapKit;
using ObjCRuntime;
using CoreLocation;

namespace Dalvaria.WasteOnBoard.UILib.GpsTrail
{
    public class GpsTrailOverlayView : MKOverlayView, IMapPointConverter
    {
        public override void DrawMapRect(MKMapRect mapRect, System.nfloat zoomScale, CGContext context)
        {
        }
    }
}

/*
 * Map overlay renderer created for a GpsTrailOverlay, which it passes to the MKOverlayRenderer
 * base; it also implements IMapPointConverter and overrides MapKit's DrawMapRect drawing hook.
 */
using System;
using CoreGraphics;
using CoreLocation;
using Foundation;
using MapKit;
using ObjCRuntime;

namespace Dalvaria.WasteOnBoard.UILib.GpsTrail
{
    public class GpsTrailOverlayRenderer : MKOverlayRenderer, IMapPointConverter
    {
        public GpsTrailOverlayRenderer(GpsTrailOverlay overlay)
            : base(overlay)
        {
        }

        public override void DrawMapRect(MKMapRect mapRect, System.nfloat zoomScale, CGContext context)
        {
            
        }
    }
}

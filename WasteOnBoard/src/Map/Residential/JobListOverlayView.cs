/*
 * A MapKit overlay view that also implements the map-point converter contract and overrides
 * DrawMapRect for a map rect, zoom scale and context.
 */
using System;
using CoreGraphics;
using MapKit;
using Dalvaria.WasteOnBoard.UILib.GpsTrail;

namespace WasteOnBoard.Map.Residential
{
    public class JobListOverlayView : MKOverlayView, IMapPointConverter
    {
       
        public override void DrawMapRect( MKMapRect mapRect, nfloat zoomScale, 
                                          CGContext context )
        {
        }
    }
}

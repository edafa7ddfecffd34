/*
 * A MapKit overlay renderer that also implements the map-point converter contract and overrides
 * DrawMapRect for a map rect, zoom scale and context.
 */
using System;
using CoreGraphics;
using MapKit;
using Dalvaria.WasteOnBoard.UILib.GpsTrail;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Map.Residential
{
    public class JobListOverlayRenderer : MKOverlayRenderer, IMapPointConverter
    {
		public override void DrawMapRect( MKMapRect mapRect, nfloat zoomScale, 
		                                  CGContext context )
		{
        }
    }
}

/*
 * A MapKit annotation view type that keeps MKAnnotationView's behavior unchanged.
 */
using CoreLocation;
using Foundation;
using MapKit;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Map.Annotation
{
    public class FinishAnntationView : MKAnnotationView
    {
        static FinishAnntationView()
        {
        }
    }
}

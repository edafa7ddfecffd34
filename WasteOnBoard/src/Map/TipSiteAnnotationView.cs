/*
 * A MapKit annotation view type that keeps MKAnnotationView's behavior unchanged.
 */
using MapKit;

namespace WasteOnBoard.Map
{
    public class TipSiteAnnotationView : MKAnnotationView
    {
        static TipSiteAnnotationView()
        {
        }
    }
}

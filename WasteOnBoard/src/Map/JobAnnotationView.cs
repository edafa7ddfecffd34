/*
 * A map annotation view that takes a job and passes the left callout accessory view straight to
 * its base class.
 */
using MapKit;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Map
{
    public class JobAnnotationView : MKAnnotationView
    {
        static JobAnnotationView()
        {
        }

        public void UpdateView()
        {
        }

        public Job Job { set; private get; }

        public override UIView LeftCalloutAccessoryView
        {
            set { base.LeftCalloutAccessoryView = value; }
        }
    }
}

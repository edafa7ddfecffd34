using System.Linq;
using CoreLocation;
using MapKit;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.Map;

namespace WasteOnBoard.DORBENO.CKControllers
{
    /// <summary>
    /// Makes the detail card of a collection: its jobs as a plan (a list) or on a map, centred on the
    /// given job when there is one. The plan is headed by the name of the map (the disposal type).
    /// </summary>
    public class ContentViewPlanMapFactory
    {
        private readonly Session _session;
        private readonly Job _job;
        private readonly string _plan;
        private readonly string _map;

        public ContentViewPlanMapFactory(Session session, Job job, string plan, string map)
        {
            _session = session;
            _job = job;
            _plan = plan;
            _map = map;
        }

        public UIView CreateContentView()
        {
            if (_plan == "Map")
            {
                var mapView = new MKMapView();
                mapView.AddAnnotations(_session.Jobs.Select(job => (IMKAnnotation)new JobAnnotation(job)).ToArray());
                if (_job != null)
                    mapView.SetCenterCoordinate(new CLLocationCoordinate2D(_job.GeoLatitude, _job.GeoLongitude), false);
                return mapView;
            }

            var jobs = _job != null ? new[] { _job } : _session.Jobs.ToArray();
            return new UILabel
            {
                Lines = 0,
                Text = _map + "\n" + string.Join("\n", jobs.Select(job => job.Description))
            };
        }
    }
}

/*
 * Lets the driver pick a map location for a job and look up its street address. The caller sets
 * Job and Annotation before the view appears. ViewDidAppear centres the map on that annotation and
 * places a job pin, which each single tap or the first user-location update then moves. The action
 * button starts a reverse geocode of the pin and shows Cancel while it runs. A found placemark is
 * added to the map and written to the address label that FullAddress returns.
 */
using System;
using Foundation;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.GpsTrail;
using CoreLocation;
using MapKit;
using UIKit;
using CoreGraphics;

namespace WasteOnBoard.Map
{
	[Register ("LocateOnMapController")]
	public partial class LocateOnMapController : UIViewController
	{
        const string LogSource = "LocationOnMap";

        private readonly object _syncroot = new Object();
        
        private bool _saveJob = true;

        private UITapGestureRecognizer m_tapGesture;
        /// <summary>
        /// The lookup in progress, or null when there is none. OnAddressFound uses a non-null value
        /// to tell whether a result is still wanted.
        /// </summary>
        private MKReverseGeocoder m_revGeocoder;
        /// <summary>
        /// True from StartFindAddress until the lookup is found, cancelled or fails. It drives the
        /// status image and the spinner.
        /// </summary>
        private bool m_isSearching;
        /// <summary>
        /// The last placemark found. It stays set when later lookups are cancelled or fail, so
        /// UpdateStatusView can show the found image again.
        /// </summary>
        private MKPlacemark m_address;

        /// <summary>
        /// Must be set before the view appears, because ViewDidAppear reads its coordinate. After
        /// that, UpdateAnnotation replaces it with each new pin.
        /// </summary>
        public IMKAnnotation Annotation;

        public LocateOnMapController (bool saveJob = true)
		{
            _saveJob = saveJob;
		}

        public string FullAddress {
            get {
                // Returns the label text, or an empty string when it is null or empty.
                string address = labAddress.Text;
                if (!string.IsNullOrEmpty (address)) {
                    return address;
                }
                
                return string.Empty;    
            }
        }

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
            
			btnAction.Hidden = true;
			btnAction.TouchUpInside += HandleTouchUpInsideAction;            
			actSearching.StopAnimating ();
		}
				
		public override void ViewDidAppear (bool animated)
		{
			base.ViewDidAppear (animated);
			
			// The map delegate and tap recogniser are created on each appearance, so showing the
			// view again adds another recogniser.
			var mapDelegate = new MyMapDelegate (this);
			mapView.Delegate = mapDelegate;
            
            // Default location
            mapView.CenterCoordinate = Annotation.Coordinate;                    
            // Re-creates the pin at the same point as a JobAnnotation for m_job, replacing the
            // annotation that was passed in.
            UpdateAnnotation (Annotation.Coordinate);

            var btnborder = Util.MyUIUtil.ButtonImageFromResourceName ("UI_btnB.png");
            btnAction.SetBackgroundImage (btnborder, UIControlState.Normal);

			btnAction.SetTitle (NSBundle.MainBundle.LocalizedString ("BtnFindAddress", "BtnFindAddress"), UIControlState.Normal);
            
			labGeocodeStatus.Text = NSBundle.MainBundle.LocalizedString ("LblAddress", "LblAddress");

			m_tapGesture = new UITapGestureRecognizer();
			m_tapGesture.AddTarget (OnTapMap);
			// Keeps taps reaching the map and its other controls while this recogniser also runs.
			m_tapGesture.CancelsTouchesInView = false; // Fixed deselecting rows when UITapGestureRecognizer
			m_tapGesture.NumberOfTapsRequired = 1;
			m_tapGesture.NumberOfTouchesRequired = 1;
			m_tapGesture.CancelsTouchesInView = false;
			mapView.AddGestureRecognizer (m_tapGesture);
		}

		#region Model
        
        /// <summary>
        /// Set only through the write-only Job property. UpdateAnnotation reads its JobNumber, so
        /// it must be set before the view appears.
        /// </summary>
        Job m_job;
        
		public Job Job
		{
			set { 
				m_job = value;
			}
		}

		#endregion

		#region Events to controller

	    public event EventHandler Saved;
	    public event EventHandler Cancelled;

	    private void OnSave ()
	    {
	        if (Saved != null)
	            Saved (this, EventArgs.Empty);
	    }

	    #endregion

        private void OnTapMap ()
        {
            // Only a completed tap moves the pin. It also shows the find-address button, which
            // ViewDidLoad and OnError hide.
            if (m_tapGesture.State == UIGestureRecognizerState.Ended)
            {      
                btnAction.Hidden = false;

                // Convert CGPoint to CLLocationCoordinate2D
                CGPoint point = m_tapGesture.LocationInView (mapView);
                // The tap point is turned into a map coordinate and the pin moves there.
                UpdateAnnotation (mapView.ConvertPoint (point, mapView));
            }
        }
        
        private void UpdateStatusView ()
        {
            // The pin image shows while a lookup runs or before any address is held; the found
            // image shows only when neither applies.
            if (m_isSearching || m_address == null) {
                imgStatus.Image = UIImage.FromBundle ("MAP_PIN@2x.png");
                return;
            }
            imgStatus.Image = UIImage.FromBundle ("LocationFound.png");
        }

        private void HandleTouchUpInsideAction (object sender, EventArgs e)
		{   
            // A second press while a lookup is running cancels it rather than starting a new one.
            if (m_revGeocoder != null && m_revGeocoder.Querying == true) {
                CancelPrevSearch ();
                // CancelPrevSearch only stops the spinner, so the button title is set back to
                // find-address here.
                btnAction.SetTitle (NSBundle.MainBundle.LocalizedString ("BtnFindAddress", "BtnFindAddress"), UIControlState.Normal);
                return;
            }
            
            // The lookup always uses the current pin position, not the user's location.
            StartFindAddress (Annotation.Coordinate);
		}

        private void CancelPrevSearch ()
        {
            if (m_revGeocoder != null) {
                m_revGeocoder.Cancel ();    
                m_revGeocoder = null;   
                m_isSearching = false;
                UpdateStatusView ();
                FindLocation_IsSearching ();
            }
        }        
        
        private void StartFindAddress (CLLocationCoordinate2D coord)
        {   
            // Each lookup gets a new geocoder for the pin coordinate, with a delegate that reports
            // back through OnAddressFound or OnError.
            m_revGeocoder = new MKReverseGeocoder (coord);
            m_revGeocoder.Delegate = new MyReverseGeocoderDelegate (this);
            m_revGeocoder.Start ();
            // The flag is set after Start so the two calls that follow show the pin image, the
            // spinner and the Cancel title.
            m_isSearching = true;
            UpdateStatusView ();
            FindLocation_IsSearching ();
        }

        private void OnAddressFound (MKPlacemark placemark)
        {            
            // Results arriving after a cancel, when the geocoder is null, are dropped.
            if (m_revGeocoder != null) {
                // The geocoder is cancelled and cleared before the result is used, so any later
                // callback finds it null and is ignored.
                m_revGeocoder.Cancel ();    
                m_revGeocoder = null;   
                m_isSearching = false;
                UpdateStatusView ();
                FindLocation_Found ();

                m_address = placemark;
                mapView.AddAnnotation (m_address);
                labGeocodeStatus.Text = NSBundle.MainBundle.LocalizedString ("LblAddress", "LblAddress");

                // The label reads title, a comma, then subtitle, and FullAddress returns that
                // text.
                labAddress.Text = m_address.Title + ", " + m_address.Subtitle;
            }
        }
        
        private void UpdateAnnotation (CLLocationCoordinate2D coord)
        {            
            if (Annotation != null) {
                // The old job pin is removed first so only one job pin shows; placemark
                // annotations are not touched here.
                mapView.RemoveAnnotation (Annotation);
            }
            // The pin is a new Job carrying only this job's number and the chosen point; m_job must be
            // set first.
            Annotation = new JobAnnotation (new Job { JobNumber = m_job.JobNumber, GeoLatitude = coord.Latitude, GeoLongitude = coord.Longitude });
            mapView.AddAnnotation (Annotation);
        }

        private void FindLocation_IsSearching ()
        {
            // The false branch only stops the spinner; callers reset the button title themselves.
            if (m_isSearching) {
                actSearching.StartAnimating ();
                btnAction.SetTitle (NSBundle.MainBundle.LocalizedString ("Cancel", "Cancel"), UIControlState.Normal);
            } else {
                actSearching.StopAnimating ();
            }
        }

        private void FindLocation_Found ()
        {
            actSearching.StopAnimating ();
            btnAction.SetTitle (NSBundle.MainBundle.LocalizedString ("BtnFindAddress", "BtnFindAddress"), UIControlState.Normal);
        }

        private void FindLocation_Error ()
        {
            // Resets the search state like a cancel but without calling Cancel on the geocoder,
            // and leaves the button title as it is.
            m_revGeocoder = null;
            m_isSearching = false;
            UpdateStatusView ();
            actSearching.StopAnimating ();
        }

        private void OnError (string error)
        {
            FindLocation_Error ();

            // After a failure the button stays hidden until the next completed map tap shows it.
            btnAction.Hidden = true;
        }

        [Outlet]
        UIActivityIndicatorView actSearching { get; set; }

        [Outlet]
        UIButton btnAction { get; set; }

        [Outlet]
        UIButton btnMyLocation { get; set; }

        [Outlet]
        UIImageView imgStatus { get; set; }

        [Outlet]
        UILabel labAddress { get; set; }

        [Outlet]
        UILabel labGeocodeStatus { get; set; }

        [Outlet]
        MKMapView mapView { get; set; }

        /// <summary>
        /// Disposes each outlet that is set and nulls it, so a second call does nothing. The
        /// outlets cannot be used afterwards.
        /// </summary>
        void ReleaseDesignerOutlets ()
        {
            if (actSearching != null) {
                actSearching.Dispose ();
                actSearching = null;
            }

            if (btnAction != null) {
                btnAction.Dispose ();
                btnAction = null;
            }

            if (btnMyLocation != null) {
                btnMyLocation.Dispose ();
                btnMyLocation = null;
            }

            if (imgStatus != null) {
                imgStatus.Dispose ();
                imgStatus = null;
            }

            if (labAddress != null) {
                labAddress.Dispose ();
                labAddress = null;
            }

            if (labGeocodeStatus != null) {
                labGeocodeStatus.Dispose ();
                labGeocodeStatus = null;
            }

            if (mapView != null) {
                mapView.Dispose ();
                mapView = null;
            }
        }

        /// <summary>
        /// Forwards geocoder callbacks to the controller: a failure goes to OnError with its
        /// localized text, a placemark goes to OnAddressFound.
        /// </summary>
        private class MyReverseGeocoderDelegate : MKReverseGeocoderDelegate
        {
            private readonly LocateOnMapController m_controller;
            
            public MyReverseGeocoderDelegate (LocateOnMapController controller)
            {
                m_controller = controller;
            }
            
            public override void FailedWithError (MKReverseGeocoder geocoder, Foundation.NSError error)
            {
                m_controller.OnError (error.LocalizedDescription);
            }

            public override void FoundWithPlacemark (MKReverseGeocoder geocoder, MKPlacemark placemark)
            {
                m_controller.OnAddressFound (placemark);
            }
        }
        
        private class MyMapDelegate : MKMapViewDelegate
        {
            private readonly LocateOnMapController m_controller;
            /// <summary>
            /// Starts false on each new delegate, and ViewDidAppear creates a new one on each
            /// appearance, so the first location update after every appearance moves the pin.
            /// </summary>
            private bool m_firstUserLocation = false;
            
            public MyMapDelegate (LocateOnMapController controller)
            {
                m_controller = controller;
            }

            public override void DidUpdateUserLocation (MKMapView mapView, MKUserLocation userLocation)
            {
                // The first location update always moves the pin, and later updates do so only
                // when no pin exists.
                if (!m_firstUserLocation || m_controller.Annotation == null) {
                    m_controller.UpdateAnnotation (userLocation.Location.Coordinate);
                    m_firstUserLocation = true;
                }   
            }
        }
    }
}

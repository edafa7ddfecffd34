using System;
using System.Collections.Generic;
using System.Linq;
using CoreLocation;
using Foundation;
using MapKit;
using UIKit;
using WasteOnBoard;
using WasteOnBoard.Map.Wrappers;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.UILib.GpsTrail;
using Color = UIKit.UIColor;
using Point = MapKit.MKMapPoint;
using Rect = MapKit.MKMapRect;
using Span = MapKit.MKCoordinateRegion;

namespace WasteOnBoard.Map
{
    [Register("MapViewController")]
    public partial class MapViewController : UIViewController, IMap
    {
        /// <summary>
        /// Raised by OnSwitchToJobDetail with the job and this map view.
        /// </summary>
        public event EventHandler<JobSelectedEventArgs> SwitchToJobDetail;

        private const string LogSource = "MapviewController";
        private const double Tolerance = 1e-6;

        /// <summary>
        /// Set to true only when a saved visible rectangle should be reapplied in ViewDidAppear.
        /// </summary>
        private bool _shouldRestoreVisibleMapRect = false;
        /// <summary>
        /// Ensures ShowAllJobs runs at most once per controller, after the session reports that all
        /// jobs have loaded.
        /// </summary>
        private bool _defaultSet;

        private WasteOnBoard.Map.Residential.JobListOverlay _resJobListOverlay;
        private GpsTrailOverlay _gpsTrail;
        private UIBarButtonItem _btnJobDetail;
        private UIBarButtonItem _btnTotalWeight;
        private UITapGestureRecognizer _tapGesture;

        /// <summary>
        /// Route ids already drawn, so ReloadPreDrivenRoutes does not add the same route twice.
        /// Entries are removed only when the session has no routes.
        /// </summary>
        readonly Dictionary<int, bool> _preDrivenRoutesDrawn = new Dictionary<int, bool>();
        /// <summary>
        /// Overlays added by ReloadPredefinedRoute, kept so the next reload can remove them first.
        /// </summary>
        readonly List<IMKOverlay> _geoLines = new List<IMKOverlay>();

        Track _gpsTrack;
        private MapSettings _oldMapSettings = null;
        private MapSettings _mapSettings = null;

        public MapViewController()
        {
            
        }

        /// <summary>
        /// Setting the track redraws the trail at once, even before the view has loaded.
        /// </summary>
        public Track GpsTrack
        {
            get { return _gpsTrack; }
            set
            {
                 _gpsTrack = value;
                 ShowGpsTrail(true);
            }
        }

        private static bool IsPhone { get { return UI.Instance.IsPhoneApp; } }

        private string TotalWeightLabel
        {
            get
            {
                // Example: 1250 gives "Total 1250kg".
                return "Total " + _session.TotalWeightInKg + "kg";
            }
        }

        Session _session;
        public Session Session { set { _session = value; } }
        /// <summary>
        /// Must be set, or Session provided, before ViewDidLoad. With null settings ViewDidLoad
        /// creates them from _session.Server.UserId.
        /// </summary>
        public MapSettings MapSettings { get { return _mapSettings; } set { _mapSettings = value; } }

        public override void ViewDidLoad()
        {
            Log.Info(LogSource, "ViewDidLoad", "MapViewController ViewDidLoad()");

            map.DidFailToLocateUser += delegate (object sender, NSErrorEventArgs e) {
                Log.Debug(LogSource, "ViewDidLoad", "Locate user was failed");
                UI.Hud(string.Format("Cannot locate current location: {0}", e.Error));
            };
            map.DidStopLocatingUser += delegate {
                Log.Debug(LogSource, "ViewDidLoad", "Locate user was stopped");
            };
            map.ZoomEnabled = true;
            map.ScrollEnabled = true;
            map.PitchEnabled = true;
            map.MultipleTouchEnabled = true;
            map.RotateEnabled = true;
            map.MapType = MKMapType.Standard;
            map.ShowsUserLocation = true;

            // Every annotation view comes from JobAnnotation.GetViewForAnnotation, including those
            // for depots, tip sites and fuel stations.
            map.GetViewForAnnotation = JobAnnotation.GetViewForAnnotation;

            // Only JobAnnotation selections open the job popover, and only after the session
            // confirms the selection. Other annotation types are ignored.
            map.DidSelectAnnotationView += (o, args) => {
                Log.Debug(LogSource, "OnSelectAnnotationView", "Annotations view was selected");
                var annotation = args.View.Annotation as JobAnnotation;
                if (annotation == null)
                {
                    Log.Debug(LogSource, "OnSelectAnnotationView", "Selected annotation is null");
                    return;
                }

                _session.SelectJob(annotation.Job, (success) => {
                    if (success) JobUtil.ShowJobPopOver(_session, args.View.Superview, args.View.Frame, args.View.Bounds);
                });
			};

			// Settings are fetched asynchronously. The callback copies them to the shared
			// controller's settings and then applies them to the map.
			if (_mapSettings == null)
			{
				_mapSettings = new MapSettings(_session.Server.UserId);
				_mapSettings.Retrieve(() => {
					UI.Instance.MapController.MapSettings.ShowFuelStation = _mapSettings.ShowFuelStation;
					UI.Instance.MapController.MapSettings.ShowPreDrivenRoutes = _mapSettings.ShowPreDrivenRoutes;
					UI.Instance.MapController.MapSettings.ShowTipSite = _mapSettings.ShowTipSite;
					UI.Instance.MapController.MapSettings.ShowWeightOfLoad = _mapSettings.ShowWeightOfLoad;
					UI.Instance.MapController.MapSettings.Retrieved = true;
					UpdateMapSettings();
				});
			}
			
			// Keeps a reference to the shared settings object, not a copy, so ViewDidDisappear
			// restores from that same object.
			_oldMapSettings = UI.Instance.MapController.MapSettings;

			// Subscribed here and removed in ViewDidDisappear. The session and device handlers
			// added below are never removed.
			_mapSettings.Updated += MapSettingsOnUpdated;	
			
			ShowGpsTrail(_gpsTrack != null);
			
            _session.Device.CurrentGpsTrackChanged += DeviceOnCurrentGpsTrackChanged;

			if (!IsPhone) {
				CreateNavigationButtons();
			}
			
			_session.SelectedJobChanged += SessionOnSelectedJobChanged;
			_session.TotalWeightInKgChanged += SessionOnTotalWeightInKgChanged;
			_session.JobSequenceChanged += SessionOnJobSequenceChanged;
			_session.JobGeoLocationChanged += SessionOnJobGeoLocationChanged;

			// Map setup order: first the view is fitted to the jobs, then centred on the
			// annotations, then overlays and annotations are added.
			InitResJobMap();

			// Always middle the map for all annotation as at this point session may not
			// have loaded yet.
			UpdateAllAnnotationRegion();

			// The map settings might have retrieved at this point, therefore, still need to update the annotation
			if (_mapSettings != null && _mapSettings.Retrieved)
			{
				ReloadTipSiteAnnotations();
				
				ReloadPreDrivenRoutes();
				ReloadPredefinedRoute();
				
				ReloadFuelStationAnnotations();
			}
			
			ReloadAllJobAnnotations();
			UpdateResJobListOverlay();
					
			CurrentSegmentPolyline.CurrentSegmentPolylineUpdated += HighlightingCurrentJobLine;
			
			UpdateTotalWeightInKg();
			
			// This lambda is added every time the view loads and is never removed.
			_session.Jobs.CollectionUpdated += (sender, e) => UpdateTipSitesAnnotation(e.Items);
		}

        public override void ViewDidAppear(bool animated)
        {
            // The flag is cleared before the rectangle is applied, so the saved rectangle is used
            // at most once.
            if (_shouldRestoreVisibleMapRect)
            {
                _shouldRestoreVisibleMapRect = false;
                map.SetVisibleMapRect(_savedVisibleRect, false);
            }

            TryToShowAllJobs();
            TryToShowDepots();
            HighlightSelectedJobAnnotation();
        }

        public override void ViewDidDisappear(bool animated)
        {
			// Only weight, pre-driven routes and tip site flags are restored; ShowFuelStation
			// keeps whatever was last set.
			_mapSettings.Updated -= MapSettingsOnUpdated;
			
			// Try to restore map setting 
			UI.Instance.MapController.MapSettings.ShowWeightOfLoad = _oldMapSettings.ShowWeightOfLoad;
			UI.Instance.MapController.MapSettings.ShowPreDrivenRoutes = _oldMapSettings.ShowPreDrivenRoutes;		
			UI.Instance.MapController.MapSettings.ShowTipSite = _oldMapSettings.ShowTipSite;
        }

        /// <summary>
        /// A job pin was selected on the map (null for other pins): it becomes the session's selected job.
        /// </summary>
        public void OnJobSelected(Job job)
        {
            _session.SelectedJob = job;
        }

        public void OnSwitchToJobDetail(Job job)
        {
            if (SwitchToJobDetail != null)
            {
                SwitchToJobDetail(this, new JobSelectedEventArgs(job, map));
            }
        }

        private void ReloadDepotAnnotations()
        {
            var depotAnnotations = new List<IMKAnnotation>();

            foreach (var depot in _session.Depots)
            {
                var depotseAnnot = new DepotsAnnotation(depot);
                depotAnnotations.Add(depotseAnnot);
            }
            map.AddAnnotations(depotAnnotations.ToArray());
        }

        /// <summary>
        /// Replaces all fuel station annotations. With ShowFuelStation off, count stays 0 and this
        /// only removes the existing ones.
        /// </summary>
        private void ReloadFuelStationAnnotations()
        {
            // When this is first initialised, the map settings may not have retrieved yet.
            var annotations = new List<IMKAnnotation>();
            int count = 0;

            if (_mapSettings.ShowFuelStation) {
                count = _session.FuelStations.Count;
            }
            
            for (int i = 0; i < count; i++)
            {
                var fuelStation = _session.FuelStations[i];
                annotations.Add(new FuelStationAnnotation(fuelStation));
            }

            _fuelStationAnnotations.Clear();
            foreach (FuelStationAnnotation fsa in map.Annotations.Where(a => a is FuelStationAnnotation))
            {
                map.RemoveAnnotation(fsa);
            }

            map.AddAnnotations(annotations.ToArray());
            _fuelStationAnnotations.AddRange(annotations);
        }

        /// <summary>
        /// Removes any existing pin for the job first. A new pin is added only for jobs that are
        /// neither done nor cancelled and have a valid address, and it is re-selected if the job is
        /// the session's selected job.
        /// </summary>
        private void UpdateJobAnnotation(Job job)
        {
            var annotation = map.Annotations.OfType<JobAnnotation>().FirstOrDefault(anno => anno.Job.Id == job.Id);
            if (annotation != null)
            {
                Log.Debug(LogSource + "updateJobAnnotation", "Annotation exists");
                RemoveJobAnnotation(job);
            }
            else
            {
                Log.Debug(LogSource + "updateJobAnnotation", "Annotation doesn't exist");
            }
            
            Log.Debug(LogSource + "UpdateMapJob", "Job #" + job.PublicId + ", state: " + job.JobState + ", address: " + job.Address);
            if (job.JobState != JobState.Done && job.JobState != JobState.Cancelled && job.HasValidAddress())
            {
                Log.Debug(LogSource + "UpdateMapJob", String.Format("Job #{0} need to add to map", job.PublicId));
                var newAnnotation = new JobAnnotation(job);
                map.AddAnnotation(newAnnotation);
                if (job.Id == _session.SelectedJobId) {
                    map.SelectAnnotation(newAnnotation, false);
                    SetNeedsFocusUpdate();
                }
            }
        }
        
        private void RemoveJobAnnotation(Job job)
        {
            // Matches by Job.Id and removes only the first match, on the main thread. When nothing
            // matches, an error is logged with the job's model position.
            var oldAnnotations = from IMKAnnotation mapItem in map.Annotations.ToArray()
                where mapItem is JobAnnotation && (((JobAnnotation)mapItem).Job.Id == job.Id) select mapItem;
            if (oldAnnotations.Count() > 0)
            {
                var old = oldAnnotations.First();
                Log.Debug(LogSource + "RemoveJobAnnotation", "Old annotation " + job.PublicId);
                InvokeOnMainThread(delegate {
                    map.RemoveAnnotation(old);
                });
            } else {
				var updateInfo = job.UploadResult == null ? "No result" : job.UploadResult.UpdateInfo;
				Log.Error(LogSource, "RemoveJobAnnotation", "Fail to remove job annotation #{0} in data model: {1}" +
					"; Update Info={2}", job.PublicId, job.DataModelExt.Position, updateInfo);
			}
        }
        
        private void HighlightSelectedJobAnnotation()
        {
            var jobId = _session.SelectedJobId;
            var annotations = map.Annotations.ToList();
            foreach (var ann in annotations)
            {
                var jobAnnotation = ann as JobAnnotation;
                if (jobAnnotation != null)
                {
                    if (jobAnnotation.Job.Id == jobId) {
                        Log.Debug(LogSource + "HighlightSelectedJobAnnotation", "found job annotation #" + jobAnnotation.Job.PublicId + " selected, job id is "+jobId);
                        map.SelectAnnotation(jobAnnotation, false);
                    } else {
                        map.DeselectAnnotation(jobAnnotation, false);
                    }
                }
            }
            SetNeedsFocusUpdate();
        }
        
        private void RemoveAllJobAnnotation()
        {
            foreach (var annotation in map.Annotations)
            {
                var jobAnnotation = annotation as JobAnnotation;
                if (jobAnnotation != null)
                {
                    map.RemoveAnnotation(jobAnnotation);
                }
            }
        }
           
        private void ReloadAllJobAnnotations(bool ensureAllJobsVisible = false)
        {
            // The old annotations are kept and disposed only after the new ones are added on the
            // main thread, so they are not freed while the map may still hold them.
            var oldAnnotations = map.Annotations.OfType<JobAnnotation>().ToList();
            RemoveAllJobAnnotation();
            
            // Done and cancelled jobs get no pin. Unlike UpdateJobAnnotation, jobs without a valid
            // address are not filtered out here.
            var jobs = _session.Jobs.Where(j => j.JobState != JobState.Done && j.JobState != JobState.Cancelled).ToList();
            
            var annotations = jobs.Select(job => new JobAnnotation(job)).ToList();
            InvokeOnMainThread(delegate {
                map.AddAnnotations(annotations.ToArray());
                
                HighlightSelectedJobAnnotation();
                
                oldAnnotations.ForEach(a => a.Dispose());
                
                UpdateJobListOverlay(ensureAllJobsVisible);
            });
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }

        private void UpdateResJobListOverlay()
        {
            if (_resJobListOverlay != null)
                map.RemoveOverlay(_resJobListOverlay);

            RemoveOverlays<PolylineOverlay>();
            RemoveOverlays<RegionOverlay>();
            RemoveOverlays<JobLinesOverlay>();
            
            List<Job> jobs;
            // Prepare mode draws every job with a public id; collection mode draws only jobs that
            // are still open. Both need a valid address.
            if (_session.PrepareOrCollectionMode == PrepareOrCollectionMode.Prepare)
            {
                jobs = _session.Jobs.Where(j => j.PublicId.HasValue && j.HasValidAddress()).ToList();
            }
            else
            {
                jobs = _session.Jobs.Where(j => j.JobState != JobState.Done && j.JobState != JobState.Cancelled && j.HasValidAddress()).ToList();
            }

            // Sort jobs by date and time to make sure the polylines are drawn in chronological order
            jobs.Sort((x, y) => x.ScheduledDate.Value.CompareTo(y.ScheduledDate.Value));

            // A line needs at least two jobs, and is drawn only when its polyline has more than
            // one point and pre-driven routes are switched on.
            if (jobs.Count() > 1)
            {
                _resJobListOverlay = new WasteOnBoard.Map.Residential.JobListOverlay(jobs);
                if (_resJobListOverlay.JobPolyline.Points.Count() > 1 && _mapSettings.ShowPreDrivenRoutes)
                {
                    map.AddOverlay(_resJobListOverlay);
                }
            }
            UI.Instance.MapViewController.ReloadPreDrivenRoutes();
            UI.Instance.MapViewController.ReloadPredefinedRoute();
        }

        private void UpdateJobListOverlay(bool ensureAllJobsVisible)
        {
            UpdateResJobListOverlay();
        }
                                                                                                                              
        /// <summary>
        /// Centres on the mean of the job-like annotations, leaving out the user's location, GPS
        /// points, countdown pins and tip sites. The span is fixed at 1 by 1 degree. The region
        /// changes only when some point lies more than 0.1 degrees, in straight-line lat/long
        /// distance, from that mean. With no points the mean is NaN from 0/0 and maxDistance stays
        /// 0, so the region is left unchanged.
        /// </summary>
        private void UpdateAllAnnotationRegion()
        {
            var maxDistance = 0.0;
            double latitude = 0.0, longitude = 0.0;   

            var annotationCoordinates = from IMKAnnotation mapItem in map.Annotations.ToArray() 
                where !(mapItem is MapKit.MKUserLocation) && !(mapItem is Dalvaria.WasteOnBoard.Model.GpsTrack.GpsCoordinate)
                    && !(mapItem is CountDownAnnotation) && !(mapItem is TipSiteAnnotation)
                select mapItem.Coordinate;
            foreach (var coordinate in annotationCoordinates)
            {
                Log.Info("OUTER FOREACH", "Latitude " + coordinate.Latitude + ", Longitude " + coordinate.Longitude);

                latitude += coordinate.Latitude;
                longitude += coordinate.Longitude; 
            }

            latitude = latitude / annotationCoordinates.Count();
            longitude = longitude / annotationCoordinates.Count();           

            // For each position calculate distance from start position
            foreach (var coordinate in annotationCoordinates)
            {
                var dist = Math.Sqrt(Math.Pow(coordinate.Latitude - latitude, 2) + Math.Pow(coordinate.Longitude - longitude,2));
                Log.Info("AllAnnotationRegion", "Millimeters "+dist);
                if (dist > maxDistance) {
                    maxDistance = dist;
                }
            }
            Log.Info("AllAnnotationRegion", "Calculated the maximum distance in millimeters");
            Log.Info("AllAnnotationRegion", "Got latitude and longitude");
            var span = new Span(new CLLocationCoordinate2D(latitude, longitude), new MKCoordinateSpan(1.0, 1.0));
            if (maxDistance > 0.1) {
                map.Region = span;
            }
        }
        
        private void BatchUpdateMapJobAnnotation(IReadOnlyCollection<Job> jobs)
        {
            foreach (var e in jobs)
            {
                UpdateMapJobAnnotation(e); 
            }                    
        }

        /// <summary>
        /// Same replace-all pattern as the fuel stations. A null TipSites list or ShowTipSite off
        /// leaves the map with no tip site pins.
        /// </summary>
        private void ReloadTipSiteAnnotations()
        {
            // When this is first initialised, the map settings may not have retrieved yet.
            var annotations = new List<IMKAnnotation>();
            int count = 0;

            if (_session.TipSites != null && _mapSettings.ShowTipSite)
            {
                count = _session.TipSites.Count;
            }
            
            for (int i = 0; i < count; i++)
            {
                var tipsite = _session.TipSites[i];
                Log.Debug("TipSites", "Added Job "+tipsite.DisplayText);
                annotations.Add(new TipSiteAnnotation(tipsite));
            }
            
            _tipSiteAnnotations.Clear();
            foreach (TipSiteAnnotation tsa in map.Annotations.Where(a => a is TipSiteAnnotation))
            {
                map.RemoveAnnotation(tsa);
            }
            
            map.AddAnnotations(annotations.ToArray());
            _tipSiteAnnotations.AddRange(annotations);
        }
        
        private void SessionOnSelectedJobChanged(object o, EventArgs eventArgs)
        {
            HighlightSelectedJobAnnotation();
            TryToShowAllJobs();
            
            Log.Debug("SelectedJobChanged", "SelectedJobChanged");
            var selected = (from Job job in _session.Jobs where job.Id == _session.SelectedJobId select job).ToList();
            // The GPS trail is shown only while no job in the session matches the selected id.
            ShowGpsTrail(!selected.Any());
        }
        
        private void JobsOnItemPropertyUpdated(object o, ItemPropertyUpdatedEventArgs itemPropertyUpdatedEventArgs)
        {
            var updateInfo = itemPropertyUpdatedEventArgs.Item.UploadResult == null ? "No result" : itemPropertyUpdatedEventArgs.Item.UploadResult.UpdateInfo;
            Log.Debug(LogSource, "JobsOnItemPropertyUpdated", "Update job annotation #{0} in data model: {1}; Update Info:{2}", 
                itemPropertyUpdatedEventArgs.Item.PublicId, itemPropertyUpdatedEventArgs.Item.DataModelExt.ToJson(), updateInfo);

            UpdateJobListOverlay(false);
            UpdateMapJobAnnotation(itemPropertyUpdatedEventArgs.Item);
        }
        
        private void JobsOnCollectionUpdated(object o, CollectionUpdatedArgs collectionUpdatedArgs)
        {
            BatchUpdateMapJobAnnotation(collectionUpdatedArgs.Items);
            UpdateTotalWeightInKg();
            UpdateJobListOverlay(false);
        }
        
        private void SessionOnTotalWeightInKgChanged(object o, EventArgs eventArgs)
        {
            UpdateTotalWeightInKg();
        }
        
        private void SessionOnJobSequenceChanged(object o, EventArgs eventArgs)
        {
            UpdateJobListOverlay(ensureAllJobsVisible: true);
            UpdateResJobListOverlay();
        }
        
        private void UpdateTotalWeightInKg()
        {
            if (_btnTotalWeight != null) {
                _btnTotalWeight.Title = TotalWeightLabel;
            }
        }

        private void TryToShowAllJobs()
        {
            // Requires that loading has both started and finished. _defaultSet makes the fit run
            // at most once.
            if (_session.StartedLoadingAll && _session.LoadedAllJobs && _defaultSet == false)
            {
                _defaultSet = true;
				ShowAllJobs();
            }
        }

		private void ShowCurrentLocation()
		{
			map.SetCenterCoordinate(map.UserLocation.Coordinate, true);
		}

        private void OpenMapSettings()
        {
        }

        private void CreateNavigationButtons()
        {
            // position buttons
            var btnPos = new UIBarButtonItem();
            btnPos.Title = "My Position";
            btnPos.Tag = 2;
            btnPos.Clicked += (sender, args) => { 
				   ShowCurrentLocation();
			};

            // settings buttons
            var i = 0;
            _btnJobDetail = new UIBarButtonItem();
            _btnJobDetail.Title = TotalWeightLabel;
            _btnJobDetail.Tag = i++;
            _btnJobDetail.Clicked += (sender, args) => {
				JobUtil.ShowJobList(_session, _btnJobDetail.CustomView, new System.Drawing.RectangleF(0f, 0f, 100f, 30f), true);
			};


            // Tapping the weight button opens the statistics menu through OnTapMap.
            _btnTotalWeight = new UIBarButtonItem();
            _btnTotalWeight.Title = TotalWeightLabel;
            _btnTotalWeight.Tag = i++;
            _btnTotalWeight.Clicked += (sender, args) => { OnTapMap(); };

            var searchBtn = MapSearchViewController.CreateNavigationBarButton(_session, this);
            
            var list = new List<UIBarButtonItem> { searchBtn, _btnTotalWeight, _btnJobDetail, btnPos };
            
            NavigationItem.SetRightBarButtonItems(list.ToArray(), true);
        }

        private async void ReloadPreDrivenRoutes()
        {
            var allRoutes = _session.Routes;
            // Routes whose id is already recorded are skipped. The id is recorded before drawing,
            // so a route that fails the checks below is not tried again.
            for (int i = 0; i < (allRoutes == null ? 0 : allRoutes.Count()); i++)
            {
                var route = allRoutes.ElementAt(i);
                if (_preDrivenRoutesDrawn.ContainsKey(route.Id)) continue;
                
                _preDrivenRoutesDrawn.Add(route.Id, true);
                var routeLine = new RoutePolyLineWrapper(route);
                
                // A route is also skipped when an existing overlay has exactly the same centre
                // coordinate.
                if (map.Overlays != null && map.Overlays.Any(itm => itm.Coordinate.Latitude == routeLine.Coordinate.Latitude && 
					itm.Coordinate.Longitude == routeLine.Coordinate.Longitude)) {
                    continue;
                }

                if (routeLine.PolylineLayer.GetNumberOfPoints() > 1)
                {
                    // Because of the await, later routes are handled after the navigation result
                    // comes back, and the setting is read at that point.
                    var points = await map.CalculateNavigationAsync(route.navigationData.DrivingDirections);
                	foreach (var s in points)
                	{
						Log.Debug("drivingDirection", "CalculateRouteAndAddToMap, Address = " + s);
                    }

                	if (_mapSettings.ShowPreDrivenRoutes)
                	{
                    	map.AddOverlay(routeLine);
                	}
                }
            }
            // Route overlays are cleared, along with their ids, only when the session has no
            // routes at all.
            if (allRoutes == null || allRoutes.Count() == 0)
            {
                if (map.Overlays.Any())
                {
                    var routeOverlays = map.Overlays.Where(o => o.GetType() == typeof(RoutePolyLineWrapper)).ToList();
                    routeOverlays.ForEach((itm) => {
                        if (map.Overlays.Contains(itm)) {
                            var itmRoute = (RoutePolyLineWrapper) itm;
                            if (_preDrivenRoutesDrawn.ContainsKey(itmRoute.Route.Id))
                                _preDrivenRoutesDrawn.Remove(itmRoute.Route.Id);
                            map.RemoveOverlay(itm);
                        }
                    });
                }
            }
        }
        
        private void ReloadPredefinedRoute()
        {
            var lines = _session.Lines;
            // This is a pre-defined key to see if the jobs have already been re-sequenced.
            // If they have, there is no need to overlay the predefined route.
            var key = DrawLocationLines.JobIdsKey(_session.Jobs);

            foreach (var geoLine in _geoLines)
            {
                Log.Debug("RoutePolyLineWrapper", "Remove " + geoLine);
                map.RemoveOverlay(geoLine);
            }
            
            if (lines != null)
            {
                // Only lines whose JobIds equal the key for the current jobs are drawn, so after
                // the jobs are re-sequenced the predefined route disappears.
                foreach (var line in lines.Where(line => line.JobIds == key))
                {
                    Log.Debug("RoutePolyLineWrapper", "Add " + line.Description);
                    _geoLines.Add(line.GeoLine);
                    map.AddOverlay(line.GeoLine);
                }
            }
        }
        
        
        /// <summary>
        /// The event delegate method for the MapSettings.Updated event.
        ///
        /// Read the updated map settings and update the map accordingly.
        /// </summary>
        /// <param name="o">object sender.</param>
        /// <param name="eventArgs">Event arguments (unused).</param>
        private void MapSettingsOnUpdated(object o, EventArgs eventArgs)
        {
            UpdateMapSettings();
        }
        
        /// <summary>
        /// Fuel and tip site pins are removed or reloaded only when their shown state actually
        /// changes. Overlays are always cleared and rebuilt on the main thread.
        /// </summary>
        private void UpdateMapSettings()
        {
            if (_mapSettings.ShowFuelStation == false) {
                if (_fuelStationAnnotations.Count > 0) {
                    Log.Debug(LogSource + "UpdateMapSettings>>", _fuelStationAnnotations.Count.ToString());
                    var fuelStations = map.Annotations.Where(ann => ann is FuelStationAnnotation).ToList();
                    map.RemoveAnnotations(fuelStations.ToArray());
                    _fuelStationAnnotations.Clear();
                }
            } else if (_fuelStationAnnotations.Count == 0) {
                ReloadFuelStationAnnotations();
            }

            if (_mapSettings.ShowTipSite == false) {
                if (_tipSiteAnnotations.Count > 0) {
                    Log.Debug(LogSource + "UpdateMapSettings>>", _tipSiteAnnotations.Count.ToString());
                    var tipSites = map.Annotations.Where(ann => ann is TipSiteAnnotation).ToList();
                    map.RemoveAnnotations(tipSites.ToArray());
                    _tipSiteAnnotations.Clear();
                }
            } else if (_tipSiteAnnotations.Count == 0) {
                ReloadTipSiteAnnotations();
            }

            InvokeOnMainThread(delegate() {
                // This removes every overlay, including the GPS trail; that trail is not redrawn
                // here.
                map.RemoveOverlays(map.Overlays);

                ReloadPreDrivenRoutes();
                ReloadPredefinedRoute();

                UpdateResJobListOverlay();
            });
        }

        private void DeviceOnCurrentGpsTrackChanged(object o, EventArgs eventArgs)
        {
            Log.Debug("deviceonCurrentGpsTrackChanged", "Current gps track changed");
            ShowGpsTrail(true);
            InvokeOnMainThread(StartGpsTrackerUpdates);
        }

        /// <summary>
        /// Shows the gps trail and overlaying the map with the gps coordinates.
        /// </summary>
        /// <param name="selected">Whether the gps trail should be shown.</param>
        private void ShowGpsTrail(bool selected)
        {
            Log.Debug("showGpsTrail","showing gps trail");
            InvokeOnMainThread(() => {
				DisableGpsTrail();

                // The handler is unsubscribed before subscribing again, so repeated calls leave
                // exactly one subscription.
                if (selected && _gpsTrack != null) {
                    _gpsTrack.ImportantPointCountUpdated -= GpsTrackOnImportantPointCountUpdated;
                    _gpsTrack.ImportantPointCountUpdated += GpsTrackOnImportantPointCountUpdated;
                    
                    OnGpsTrackChanged();
                }            
            });
        }
        
        private void DisableGpsTrail()
        {
            Log.Debug("RemoveGpsTrailAndCoords","remove gps trail and coords");
            try
            {
                if (_gpsTrail != null)
                {
                    map.RemoveOverlay(_gpsTrail);
                    _gpsTrail = null;
                }
                
                RemoveOverlays<GpsTrailCoordinate>();
                RemoveAnnotations<GpsTrailCoordinate>();
            }
            catch (Exception e)
            {
                Log.Error("DisableGpsTrail", "Failed to disable gps trail. Error: {0}", e.Message);
            }
        }

        private void JobListFilterChanged(Object sender, EventArgs e)
        {
            UpdateAllAnnotationRegion();
            UpdateJobListOverlay(false);
        }

        // Only update one job annotation
        private void UpdateMapJobAnnotation(Job job)
        {
            Log.Debug("UpdateJobAnnotation", "Job #" + job.PublicId + ", State: " + job.JobState);
            // Update job
            UpdateJobAnnotation(job);
            
            UpdateResJobListOverlay();
        }

        private void InitResJobMap()
        {
            // Do not need to check mode here, just make sure 
            //     1 job list overlay for residential prepair mode
            //     1 job list overlay for residential collection mode
            // before clicking the collection mode button
            // So just change the overlay here
            if (_session == null || _session.JobsByDate == null)
                return;
            // Uses the first two jobs, in list order, with a public id and valid address as
            // opposite corners of the initial view. With one job it is a 1-by-1 map point
            // rectangle around it. With none it stays at the default map point, coordinates zero.
            var jobList = _session.Jobs.Where(j => j.PublicId.HasValue && j.HasValidAddress()).ToList();
            MKMapPoint start = new MKMapPoint();
            MKMapPoint end = new MKMapPoint();
            bool startFound = false;
            bool endFound = false;
            foreach (var job in jobList)
            {
                if (!startFound && job.HasValidAddress())
                {
                    start = MKMapPoint.FromCoordinate(job.Location);
                    startFound = true;
                    continue;
                }
                if (!endFound && job.HasValidAddress())
                {
                    end = MKMapPoint.FromCoordinate(job.Location);
                    endFound = true;
                    continue;
                }
                if (startFound && endFound)
                    break;
            }
            Rect initRect;
            if (endFound)
            {
                initRect = MKMapRect.Union(new MKMapRect(start, new MKMapSize(1, 1)), new MKMapRect(end, new MKMapSize(1, 1)));
            }
            else
            {
                // Default Real Life location
                initRect = new MKMapRect(start, new MKMapSize(1, 1));
            }
            
            InvokeOnMainThread(delegate () {       
            	map.SetVisibleMapRect(initRect, true);
            });
        }

        private void OnTapMap()
        {
            if (_btnTotalWeight != null) {
				var clearedJobs = _session.GetClearedJobs ();
                var bagCount = 0;
                var wasteWeightKg = 0;
                var jogRouteDistanceKm = 0.0;
                var pickUpTimeMins = 0;
                var jogRouteTimeMins = 0;
                
                var stat = _session.AssembleStatisticsReport ();
                // The session's statistics report is used when available. Otherwise weight, bag
                // count and pick-up time are summed from the cleared jobs, skipping null values,
                // and the distance and jog time stay 0.
                if (stat != null) {
                    wasteWeightKg = stat.WasteWeightKg;
                    bagCount = stat.ClearedJobCount;
                    jogRouteDistanceKm = stat.JogRouteDistanceKm;
                    pickUpTimeMins = stat.PickUpTimeMins;
                    jogRouteTimeMins = stat.JogRouteTimeMins;
                } else {
                    foreach (var job in clearedJobs) {
                        // The weight is cast to int per job, so fractions are dropped before
                        // summing. Example: 2.7 + 3.6 gives 5, not 6.
                        wasteWeightKg = (job.WeightInKg != null) ? wasteWeightKg + (int)job.WeightInKg : wasteWeightKg;
                        var weigh = job.Weight as Weigh;
                        bagCount = (weigh != null) ? weigh.BagCount + bagCount : bagCount;
                        if (job.PickUpTimeMins != null) {
                            pickUpTimeMins = pickUpTimeMins + job.PickUpTimeMins.Value;
                        }
                    }
                }
                System.Console.WriteLine("wasteWeightKg: "+ wasteWeightKg);
                System.Console.WriteLine ("bagCount: " + bagCount);
           
                var modal = (CollectionMode.Instance.CollectionMode == CollectionMode.ModeType.Collection);
                Console.WriteLine("modal = " + modal);

				var controller = new OpenSiteMenu4 {
					Session = _session,
					ButtonClickHandler = null,
					ItemSelectedHandler = null,
					Modal = modal,
					Tag = _session.SelectedJobId
                };
				
				controller.Menu(_btnTotalWeight.CustomView, _session, clearedJobs, bagCount);
			}
		}
		
		private void GpsTrackOnImportantPointCountUpdated(object o, EventArgs eventArgs)
		{
			OnGpsTrackChanged();
		}
		
		private void OnGpsTrackChanged()
		{
			// The old trail is replaced only when there are important points; an empty track
			// leaves the current overlay as it is.
			if (_gpsTrack != null && _gpsTrack.ImportantPoints.Any())
			{
				RemoveOverlays<GpsTrailOverlay>();
				RemoveAnnotations<GpsTrailCoordinate>();
				
				InvokeOnMainThread(delegate
							 {
								 _gpsTrail = new GpsTrailOverlay(_gpsTrack);
								 map.AddOverlay(_gpsTrail);
								 map.AddAnnotations(_gpsTrail.GpsCoordinates.ToArray());
							 });
			}
		}


        [Outlet]
        MapKit.MKMapView map { get; set; }
        
        void ReleaseDesignerOutlets()
        {
            if (map != null) {
                map.Dispose();
                map = null;
            }
        }
    }
}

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
using Dalvaria.WasteOnBoard.Util;
using BigTed;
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
        /// <summary>
        /// Set when a new order screen builds its map: the next map that appears fits all jobs again.
        /// </summary>
        public static bool FirstTime;

        private WasteOnBoard.Map.Residential.JobListOverlay _resJobListOverlay;
        private GpsTrailOverlay _gpsTrail;
        private UIBarButtonItem _btnJobDetail;
        private UIBarButtonItem _btnTotalWeight;
        private UITapGestureRecognizer _tapGesture;

        /// <summary>
        /// Route ids already drawn, so ReloadPreDrivenRoutes does not add the same route twice.
        /// Entries are removed when the session has no routes and when the map settings clear the map.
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
        /// Setting the track redraws the trail at once when the view has loaded; a track set
        /// before that is drawn by ViewDidLoad.
        /// </summary>
        public Track GpsTrack
        {
            get { return _gpsTrack; }
            set
            {
                 _gpsTrack = value;
                 if (IsViewLoaded)
                     ShowGpsTrail(true);
            }
        }

        private static bool IsPhone { get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; } }

        private string TotalWeightLabel
        {
            get
            {
                // Example: 1250 gives "Total 1250kg".
                return "Total " + _session.TotalWeightInKg + "kg";
            }
        }

        Session _session;
        public Session Session { set { var old = _session; _session = value; if (IsViewLoaded && old != null && old != value) OnSessionReplaced(old); } }

        /// <summary>
        /// A later log-on's session, once the map is loaded: the map hears it and pins its jobs, depots, fuel stations
        /// and tip sites instead of the last one's.
        /// </summary>
        void OnSessionReplaced(Session old)
        {
            old.SelectedJobChanged -= SessionOnSelectedJobChanged;
            old.TotalWeightInKgChanged -= SessionOnTotalWeightInKgChanged;
            old.JobSequenceChanged -= SessionOnJobSequenceChanged;
            old.JobGeoLocationChanged -= SessionOnJobGeoLocationChanged;
            old.OnRouteTrailUpdate -= HighlightingCurrentJobLine;
            HookSession();
            RemoveAnnotations<DepotAnnotation>();
            ReloadTipSiteAnnotations();
            ReloadFuelStationAnnotations();
            TryToShowDepots();
            ReloadAllJobAnnotations();
        }

        /// <summary>
        /// The session's changes the map follows.
        /// </summary>
        void HookSession()
        {
			_session.SelectedJobChanged += SessionOnSelectedJobChanged;
			_session.OnRouteTrailUpdate += (sender, e) => InvokeOnMainThread(ReloadPreDrivenRoutes);
			_session.TotalWeightInKgChanged += SessionOnTotalWeightInKgChanged;
			_session.JobSequenceChanged += SessionOnJobSequenceChanged;
			_session.JobGeoLocationChanged += SessionOnJobGeoLocationChanged;
			_session.Jobs.CollectionUpdated += (sender, e) => UpdateTipSitesAnnotation(e.Items);
			_session.OnRouteTrailUpdate += HighlightingCurrentJobLine;
        }
        /// <summary>
        /// Must be set, or Session provided, before ViewDidLoad. With null settings ViewDidLoad
        /// creates them from _session.DriverId. Settings set once the map is loaded (a later
        /// log-on's) are the ones the map follows from then on.
        /// </summary>
        public MapSettings MapSettings { get { return _mapSettings; } set { if (IsViewLoaded && _mapSettings != null) { _mapSettings.Updated -= MapSettingsOnUpdated; value.Updated += MapSettingsOnUpdated; } _mapSettings = value; } }

        public override void ViewDidLoad()
        {
            Logger.Info(LogSource + ".ViewDidLoad", "MapViewController ViewDidLoad()");

            map.DidFailToLocateUser += delegate (object sender, NSErrorEventArgs e) {
                Logger.Debug(LogSource + ".ViewDidLoad", "Locate user was failed");
                BTProgressHUD.ShowToast(string.Format("Cannot locate current location: {0}", e.Error));
            };
            map.DidStopLocatingUser += delegate {
                Logger.Debug(LogSource + ".ViewDidLoad", "Locate user was stopped");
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
                Logger.Debug(LogSource + ".OnSelectAnnotationView", "Annotations view was selected");
                var annotation = args.View.Annotation as JobAnnotation;
                if (annotation == null)
                {
                    Logger.Debug(LogSource + ".OnSelectAnnotationView", "Selected annotation is null");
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
				_mapSettings = new MapSettings(_session.DriverId);
				_mapSettings.Retrieve(() => {
					this.MapSettings.ShowFuelStops = _mapSettings.ShowFuelStops;
					this.MapSettings.ShowPreDrivenRoutes = _mapSettings.ShowPreDrivenRoutes;
					this.MapSettings.ShowTipSites = _mapSettings.ShowTipSites;
					this.MapSettings.ShowWeightOfLoad = _mapSettings.ShowWeightOfLoad;
					this.MapSettings.Retrieved = true;
					UpdateMapSettings();
				});
			}
			
			// Keeps a reference to the shared settings object, not a copy, so ViewDidDisappear
			// restores from that same object.
			_oldMapSettings = this.MapSettings;

			// Subscribed here and again in ViewDidAppear, removed in ViewDidDisappear. The device
			// handler added below is never removed; the session's ones are moved to a later session
			// (OnSessionReplaced).
			_mapSettings.Updated += MapSettingsOnUpdated;	
			
			ShowGpsTrail(_gpsTrack != null);
			
            Device.CurrentGpsTrackChanged += DeviceOnCurrentGpsTrackChanged;

			if (!IsPhone) {
				CreateNavigationButtons();
			}
			
			HookSession();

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
				TryToShowDepots();
			}
			
			ReloadAllJobAnnotations();
			UpdateResJobListOverlay();
			
			UpdateTotalWeightInKg();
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

            _mapSettings.Updated -= MapSettingsOnUpdated;
            _mapSettings.Updated += MapSettingsOnUpdated;
        }

        public override void ViewDidDisappear(bool animated)
        {
			// Only weight, pre-driven routes and tip site flags are restored; ShowFuelStops
			// keeps whatever was last set.
			_mapSettings.Updated -= MapSettingsOnUpdated;
			
			// Try to restore map setting 
			this.MapSettings.ShowWeightOfLoad = _oldMapSettings.ShowWeightOfLoad;
			this.MapSettings.ShowPreDrivenRoutes = _oldMapSettings.ShowPreDrivenRoutes;		
			this.MapSettings.ShowTipSites = _oldMapSettings.ShowTipSites;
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
                var depotseAnnot = new DepotAnnotation(depot);
                depotAnnotations.Add(depotseAnnot);
            }
            map.AddAnnotations(depotAnnotations.ToArray());
        }

        /// <summary>
        /// Replaces all fuel station annotations. With ShowFuelStops off, count stays 0 and this
        /// only removes the existing ones.
        /// </summary>
        private void ReloadFuelStationAnnotations()
        {
            // When this is first initialised, the map settings may not have retrieved yet.
            var annotations = new List<IMKAnnotation>();
            int count = 0;

            if (_mapSettings.ShowFuelStops) {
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
            var annotation = map.Annotations.OfType<JobAnnotation>().FirstOrDefault(anno => anno.Job.JobNumber == job.JobNumber);
            if (annotation != null)
            {
                Logger.Debug(LogSource + "updateJobAnnotation", "Annotation exists");
                RemoveJobAnnotation(job);
            }
            else
            {
                Logger.Debug(LogSource + "updateJobAnnotation", "Annotation doesn't exist");
            }
            
            Logger.Debug(LogSource + "UpdateMapJob", "Job #" + job.JobNumber + ", state: " + job.JobStatus + ", address: " + job.CustAddress1);
            if (job.JobStatus != JobStatus.Completed && job.JobStatus != JobStatus.RemovedByDispatcher && job.HasValidAddress())
            {
                Logger.Debug(LogSource + "UpdateMapJob", String.Format("Job #{0} need to add to map", job.JobNumber));
                var newAnnotation = new JobAnnotation(job);
                map.AddAnnotation(newAnnotation);
                if (job == _session.SelectedJob) {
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
                where mapItem is JobAnnotation && (((JobAnnotation)mapItem).Job.JobNumber == job.JobNumber) select mapItem;
            if (oldAnnotations.Count() > 0)
            {
                var old = oldAnnotations.First();
                Logger.Debug(LogSource + "RemoveJobAnnotation", "Old annotation " + job.JobNumber);
                InvokeOnMainThread(delegate {
                    map.RemoveAnnotation(old);
                });
            } else {
				var updateInfo = job.HasPendingOperation ? "Upload pending" : "No result";
				Logger.Error(LogSource + ".RemoveJobAnnotation", "Fail to remove job annotation #{0} in data model: {1}" +
					"; Update Info={2}", job.JobNumber, _session.Jobs.IndexOf(job), updateInfo);
			}
        }
        
        private void HighlightSelectedJobAnnotation()
        {
            var job = _session.SelectedJob;
            var annotations = map.Annotations.ToList();
            foreach (var ann in annotations)
            {
                var jobAnnotation = ann as JobAnnotation;
                if (jobAnnotation != null)
                {
                    if (jobAnnotation.Job == job) {
                        Logger.Debug(LogSource + "HighlightSelectedJobAnnotation", "found job annotation #" + jobAnnotation.Job.JobNumber + " selected, job id is "+job.JobNumber);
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
            var jobs = _session.Jobs.Where(j => j.JobStatus != JobStatus.Completed && j.JobStatus != JobStatus.RemovedByDispatcher).ToList();
            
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

            RemoveOverlays<MKPolyline>();
            RemoveOverlays<WasteOnBoard.Map.Residential.JobListOverlay>();
            
            List<Job> jobs;
            // Prepare mode draws every job with a public id (one the back office sent, not one
            // made on the device); collection mode draws only jobs that are still open. Both
            // need a valid address.
            if (_session.PrepareOrCollectionMode == PrepareOrCollectionMode.Prepare)
            {
                jobs = _session.Jobs.Where(j => !j.CreatedOnDevice && j.HasValidAddress()).ToList();
            }
            else
            {
                jobs = _session.Jobs.Where(j => j.JobStatus != JobStatus.Completed && j.JobStatus != JobStatus.RemovedByDispatcher && j.HasValidAddress()).ToList();
            }

            // Sort jobs by date and time to make sure the polylines are drawn in chronological order
            jobs.Sort((x, y) => Nullable.Compare(x.ScheduledDate, y.ScheduledDate));

            // A line needs at least two jobs, and is drawn only when its polyline has more than
            // one point and pre-driven routes are switched on.
            if (jobs.Count() > 1)
            {
                _resJobListOverlay = new WasteOnBoard.Map.Residential.JobListOverlay(jobs);
                if (_resJobListOverlay.JobPolyline.PointCount > 1 && _mapSettings.ShowPreDrivenRoutes)
                {
                    map.AddOverlay(_resJobListOverlay);
                }
            }
            this.ReloadPreDrivenRoutes();
            this.ReloadPredefinedRoute();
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
                where !(mapItem is MapKit.MKUserLocation) && !(mapItem is GpsPointAnnotation)
                    && !(mapItem is WasteOnBoard.Map.Annotation.FinishAnnotation) && !(mapItem is TipSiteAnnotation)
                select mapItem.Coordinate;
            foreach (var coordinate in annotationCoordinates)
            {
                Logger.Info("OUTER FOREACH", "Latitude " + coordinate.Latitude + ", Longitude " + coordinate.Longitude);

                latitude += coordinate.Latitude;
                longitude += coordinate.Longitude; 
            }

            latitude = latitude / annotationCoordinates.Count();
            longitude = longitude / annotationCoordinates.Count();           

            // For each position calculate distance from start position
            foreach (var coordinate in annotationCoordinates)
            {
                var dist = Math.Sqrt(Math.Pow(coordinate.Latitude - latitude, 2) + Math.Pow(coordinate.Longitude - longitude,2));
                Logger.Info("AllAnnotationRegion", "Millimeters "+dist);
                if (dist > maxDistance) {
                    maxDistance = dist;
                }
            }
            Logger.Info("AllAnnotationRegion", "Calculated the maximum distance in millimeters");
            Logger.Info("AllAnnotationRegion", "Got latitude and longitude");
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
        /// Same replace-all pattern as the fuel stations. A null TipSites list or ShowTipSites off
        /// leaves the map with no tip site pins.
        /// </summary>
        private void ReloadTipSiteAnnotations()
        {
            // When this is first initialised, the map settings may not have retrieved yet.
            var annotations = new List<IMKAnnotation>();
            int count = 0;

            if (_session.Routes != null && _mapSettings.ShowTipSites)
            {
                count = _session.GetRouteOnlyTipSites.Count;
            }
            
            for (int i = 0; i < count; i++)
            {
                var tipsite = _session.GetRouteOnlyTipSites[i];
                Logger.Debug("TipSites", "Added Job "+tipsite.Name);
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
            
            Logger.Debug("SelectedJobChanged", "SelectedJobChanged");
            var selected = (from Job job in _session.Jobs where job == _session.SelectedJob select job).ToList();
            // The GPS trail is shown only while no job in the session matches the selected id.
            ShowGpsTrail(!selected.Any());
        }
        
        private void JobsOnItemPropertyUpdated(object o, ItemPropertyUpdatedEventArgs itemPropertyUpdatedEventArgs)
        {
            var job = (Job) itemPropertyUpdatedEventArgs.Item;
            var updateInfo = job.HasPendingOperation ? "Upload pending" : "No result";
            Logger.Debug(LogSource + ".JobsOnItemPropertyUpdated", "Update job annotation #{0} in data model: {1}; Update Info:{2}", 
                job.JobNumber, _session.Jobs.IndexOf(job), updateInfo);

            UpdateJobListOverlay(false);
            UpdateMapJobAnnotation(job);
        }
        
        private void JobsOnCollectionUpdated(object o, CollectionUpdatedArgs collectionUpdatedArgs)
        {
            BatchUpdateMapJobAnnotation(collectionUpdatedArgs.Items.OfType<Job>().ToList());
            UpdateTotalWeightInKg();
            UpdateJobListOverlay(false);
        }
        
        private void SessionOnTotalWeightInKgChanged(object o, EventArgs eventArgs)
        {
            UpdateTotalWeightInKg();
        }
        
        /// <summary>
        /// The jobs' locations changed: their pins and the line through them are drawn again.
        /// </summary>
        private void SessionOnJobGeoLocationChanged(object o, EventArgs eventArgs)
        {
            BeginInvokeOnMainThread(() => { ReloadAllJobAnnotations(); UpdateResJobListOverlay(); });
        }

        /// <summary>
        /// The route's trail moved on: the line through the jobs still open is drawn again.
        /// </summary>
        private void HighlightingCurrentJobLine(object o, EventArgs eventArgs)
        {
            BeginInvokeOnMainThread(UpdateResJobListOverlay);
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
            // Requires that the session's jobs have loaded. _defaultSet makes the fit run at most
            // once.
            if (_session.Jobs.Count > 0 && (_defaultSet == false || FirstTime))
            {
                _defaultSet = true;
                FirstTime = false;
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
				JobUtil.ShowJobList(_session, _btnJobDetail.CustomView, new CoreGraphics.CGRect(0f, 0f, 100f, 30f), true);
			};


            // Tapping the weight button opens the statistics menu through OnTapMap.
            _btnTotalWeight = new UIBarButtonItem();
            _btnTotalWeight.Title = TotalWeightLabel;
            _btnTotalWeight.Tag = i++;
            _btnTotalWeight.Clicked += (sender, args) => { OnTapMap(); };

            var searchBtn = new UIBarButtonItem(UIBarButtonSystemItem.Search, (sender, args) => PresentViewController(new LocateOnMapController(false), true, null));
            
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
                if (_preDrivenRoutesDrawn.ContainsKey(route.RouteUniqueId)) continue;
                // A route without its legs asks for them once; the session tells when they come.
                if (route.WayPoints == null)
                {
                    if (_drivenRoutesAsked.Add(route.RouteUniqueId))
                        _session.RetreiveDrivenRoute(route);
                    continue;
                }
                
                _preDrivenRoutesDrawn.Add(route.RouteUniqueId, true);
                var routeLine = new RoutePolyLineWrapper(route);
                
                // A route is also skipped when an existing overlay has exactly the same centre
                // coordinate.
                if (map.Overlays != null && map.Overlays.Any(itm => itm.Coordinate.Latitude == routeLine.Coordinate.Latitude && 
					itm.Coordinate.Longitude == routeLine.Coordinate.Longitude)) {
                    continue;
                }

                if (routeLine.Coordinates.Count > 1)
                {
                    // Because of the await, later routes are handled after the navigation result
                    // comes back, and the setting is read at that point.
                    var points = await System.Threading.Tasks.Task.Run(() => route.WayPoints == null ? new List<string>() : route.WayPoints.Values.Where(w => w != null).SelectMany(w => w.Steps).Select(step => step.HtmlInstructions).ToList());
                	foreach (var s in points)
                	{
						Logger.Debug("drivingDirection", "CalculateRouteAndAddToMap, Address = " + s);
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
                            if (_preDrivenRoutesDrawn.ContainsKey(itmRoute.Route.RouteUniqueId))
                                _preDrivenRoutesDrawn.Remove(itmRoute.Route.RouteUniqueId);
                            map.RemoveOverlay(itm);
                        }
                    });
                }
            }
        }
        
        private void ReloadPredefinedRoute()
        {
            var lines = DrawLocationLines.Lines(_session);
            // This is a pre-defined key to see if the jobs have already been re-sequenced.
            // If they have, there is no need to overlay the predefined route.
            var key = DrawLocationLines.JobIdsKey(_session.Jobs);

            foreach (var geoLine in _geoLines)
            {
                Logger.Debug("RoutePolyLineWrapper", "Remove " + geoLine);
                map.RemoveOverlay(geoLine);
            }
            
            if (lines != null)
            {
                // Only lines whose JobIds equal the key for the current jobs are drawn, so after
                // the jobs are re-sequenced the predefined route disappears.
                foreach (var line in lines.Where(line => line.JobIds == key))
                {
                    Logger.Debug("RoutePolyLineWrapper", "Add " + line.Description);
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
            if (_mapSettings.ShowFuelStops == false) {
                if (_fuelStationAnnotations.Count > 0) {
                    Logger.Debug(LogSource + "UpdateMapSettings>>", _fuelStationAnnotations.Count.ToString());
                    var fuelStations = map.Annotations.Where(ann => ann is FuelStationAnnotation).ToList();
                    map.RemoveAnnotations(fuelStations.ToArray());
                    _fuelStationAnnotations.Clear();
                }
            } else if (_fuelStationAnnotations.Count == 0) {
                ReloadFuelStationAnnotations();
            }

            if (_mapSettings.ShowTipSites == false) {
                if (_tipSiteAnnotations.Count > 0) {
                    Logger.Debug(LogSource + "UpdateMapSettings>>", _tipSiteAnnotations.Count.ToString());
                    var tipSites = map.Annotations.Where(ann => ann is TipSiteAnnotation).ToList();
                    map.RemoveAnnotations(tipSites.ToArray());
                    _tipSiteAnnotations.Clear();
                }
            } else if (_tipSiteAnnotations.Count == 0) {
                ReloadTipSiteAnnotations();
            }

            if (_mapSettings.ShowDepots == false) {
                RemoveAnnotations<DepotAnnotation>();
            } else {
                TryToShowDepots();
            }

            // The track picked in the settings is read once the settings screen has set all of it.
            BeginInvokeOnMainThread(ShowSelectedGpsTrack);

            InvokeOnMainThread(delegate() {
                // This removes every overlay, including the GPS trail; that trail is not redrawn
                // here. The routes' ids go with their lines, so the routes are drawn again.
                map.RemoveOverlays(map.Overlays);
                _preDrivenRoutesDrawn.Clear();

                ReloadPreDrivenRoutes();
                ReloadPredefinedRoute();

                UpdateResJobListOverlay();
            });
        }

        private void DeviceOnCurrentGpsTrackChanged(object o, EventArgs eventArgs)
        {
            Logger.Debug("deviceonCurrentGpsTrackChanged", "Current gps track changed");
            // A track that starts recording is the one the map shows.
            if (Device.CurrentGpsTrack != null)
                _gpsTrack = Device.CurrentGpsTrack;
            ShowGpsTrail(true);
            InvokeOnMainThread(StartGpsTrackerUpdates);
        }

        /// <summary>
        /// Shows the gps trail and overlaying the map with the gps coordinates.
        /// </summary>
        /// <param name="selected">Whether the gps trail should be shown.</param>
        private void ShowGpsTrail(bool selected)
        {
            Logger.Debug("showGpsTrail","showing gps trail");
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
            Logger.Debug("RemoveGpsTrailAndCoords","remove gps trail and coords");
            try
            {
                if (_gpsTrail != null)
                {
                    map.RemoveOverlay(_gpsTrail);
                    _gpsTrail = null;
                }
                
                RemoveOverlays<GpsTrailOverlay>();
                RemoveAnnotations<GpsPointAnnotation>();
            }
            catch (Exception e)
            {
                Logger.Error("DisableGpsTrail", "Failed to disable gps trail. Error: {0}", e.Message);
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
            Logger.Debug("UpdateJobAnnotation", "Job #" + job.JobNumber + ", State: " + job.JobStatus);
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
            if (_session == null || _session.Jobs == null)
                return;
            // Uses the first two jobs, in list order, with a public id and valid address as
            // opposite corners of the initial view. With one job it is a 1-by-1 map point
            // rectangle around it. With none it stays at the default map point, coordinates zero.
            var jobList = _session.Jobs.Where(j => j.JobNumber != null && j.HasValidAddress()).ToList();
            MKMapPoint start = new MKMapPoint();
            MKMapPoint end = new MKMapPoint();
            bool startFound = false;
            bool endFound = false;
            foreach (var job in jobList)
            {
                if (!startFound && job.HasValidAddress())
                {
                    start = MKMapPoint.FromCoordinate(new CLLocationCoordinate2D(job.GeoLatitude, job.GeoLongitude));
                    startFound = true;
                    continue;
                }
                if (!endFound && job.HasValidAddress())
                {
                    end = MKMapPoint.FromCoordinate(new CLLocationCoordinate2D(job.GeoLatitude, job.GeoLongitude));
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
				var clearedJobs = _session.Jobs.Where(j => j.JobStatus == JobStatus.Completed).ToList();
                var bagCount = 0;
                var wasteWeightKg = 0;
                var jogRouteDistanceKm = 0.0;
                var pickUpTimeMins = 0;
                var jogRouteTimeMins = 0;
                
                var stat = _session.Statistics;
                // The session's statistics report is used when available. Otherwise weight, bag
                // count and pick-up time are summed from the cleared jobs, skipping null values,
                // and the distance and jog time stay 0.
                if (stat != null) {
                    wasteWeightKg = (int)stat.TotalWeightTipped;
                    bagCount = stat.Jobs == null ? clearedJobs.Count : stat.Jobs.CompletedCount;
                    jogRouteDistanceKm = stat.TravelDistance;
                    pickUpTimeMins = (int)clearedJobs.Where(j => j.Extra != null).Sum(j => j.Extra.ActualSpentTime.TotalMinutes);
                    jogRouteTimeMins = stat.JogRouteTimeMins;
                } else {
                    foreach (var job in clearedJobs) {
                        // The weight is cast to int per job, so fractions are dropped before
                        // summing. Example: 2.7 + 3.6 gives 5, not 6.
                        wasteWeightKg = (job.WeightInKg != null) ? wasteWeightKg + (int)job.WeightInKg : wasteWeightKg;
                        bagCount = bagCount + 1;
                        if (job.Extra != null) {
                            pickUpTimeMins = pickUpTimeMins + (int)job.Extra.ActualSpentTime.TotalMinutes;
                        }
                    }
                }
                System.Console.WriteLine("wasteWeightKg: "+ wasteWeightKg);
                System.Console.WriteLine ("bagCount: " + bagCount);
           
				var controller = UIAlertController.Create(TotalWeightLabel, string.Format("{0} jobs cleared, {1} kg, {2} bags, {3:0.0} km driven, {4} min picking up, {5} min driving",
					clearedJobs.Count, wasteWeightKg, bagCount, jogRouteDistanceKm, pickUpTimeMins, jogRouteTimeMins), UIAlertControllerStyle.ActionSheet);
				controller.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Cancel, null));
				
				AppDelegateCommon.SharedInstance.ShowAlertSheet(controller, _btnTotalWeight.CustomView ?? View);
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
				RemoveAnnotations<GpsPointAnnotation>();
				
				InvokeOnMainThread(delegate
							 {
								 _gpsTrail = new GpsTrailOverlay(_gpsTrack);
								 map.AddOverlay(_gpsTrail);
								 map.AddAnnotations(_gpsTrail.GpsCoordinates.ToArray());
							 });
			}
		}


		#region Helpers

		/// <summary>Tip site and fuel station pins on the map, as the last reload added them.</summary>
		private readonly List<IMKAnnotation> _tipSiteAnnotations = new List<IMKAnnotation>();
		private readonly List<IMKAnnotation> _fuelStationAnnotations = new List<IMKAnnotation>();
		/// <summary>The visible rectangle ViewDidAppear reapplies when _shouldRestoreVisibleMapRect is set.</summary>
		private MKMapRect _savedVisibleRect;

		/// <summary>Removes every overlay of the given type from the map.</summary>
		private void RemoveOverlays<T>() where T : IMKOverlay
		{
			map.RemoveOverlays(map.Overlays.OfType<T>().Cast<IMKOverlay>().ToArray());
		}

		/// <summary>Removes every annotation of the given type from the map.</summary>
		private void RemoveAnnotations<T>() where T : IMKAnnotation
		{
			map.RemoveAnnotations(map.Annotations.OfType<T>().Cast<IMKAnnotation>().ToArray());
		}

		/// <summary>Fits the map to the pins of all jobs that are still open.</summary>
		private void ShowAllJobs()
		{
			var jobs = map.Annotations.OfType<JobAnnotation>().Select(a => MKMapPoint.FromCoordinate(a.Coordinate)).ToList();
			if (jobs.Count == 0)
				return;
			var rect = new MKMapRect(jobs[0], new MKMapSize(1, 1));
			foreach (var point in jobs)
				rect = MKMapRect.Union(rect, new MKMapRect(point, new MKMapSize(1, 1)));
			map.SetVisibleMapRect(rect, true);
		}

		/// <summary>Adds the depot pins once, when the settings show depots and none is on the map.</summary>
		private void TryToShowDepots()
		{
			if (_mapSettings.ShowDepots && _session.Depots != null && !map.Annotations.OfType<DepotAnnotation>().Any())
				ReloadDepotAnnotations();
		}

		/// <summary>A change of the jobs can change the route's tip sites: their pins are reloaded once the settings are in.</summary>
		private void UpdateTipSitesAnnotation(IEnumerable<object> items)
		{
			if (_mapSettings.Retrieved && items.Any())
				ReloadTipSiteAnnotations();
		}

		/// <summary>Routes whose legs were asked from the session.</summary>
		private readonly HashSet<int> _drivenRoutesAsked = new HashSet<int>();

		/// <summary>
		/// With "my GPS track" on in the settings, the map shows the track being recorded or the
		/// saved one picked from the list.
		/// </summary>
		private void ShowSelectedGpsTrack()
		{
			if (!_mapSettings.ShowMyGpsTrack)
				return;
			var track = _mapSettings.MyGpsTrackRecordingSelected ? Device.GpsRecorder?.Track
				: Track.List().FirstOrDefault(t => t.Info.Id == _mapSettings.MyGpsTrackSelectedId);
			if (track == null || track == _gpsTrack)
				return;
			if (track.Points.Count == 0)
				track.LoadData();
			GpsTrack = track;
		}

		/// <summary>The map follows the device's location again while a new GPS track records.</summary>
		private void StartGpsTrackerUpdates()
		{
			map.ShowsUserLocation = true;
		}

		#endregion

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

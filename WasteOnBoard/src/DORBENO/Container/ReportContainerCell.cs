using System;
using System.Threading.Tasks;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using Dalvaria.WasteOnBoard.Model.Dorbeno;
using Dalvaria.WasteOnBoard.UILib;
using WasteOnBoard.Map;
using WasteOnBoard.Helper;
using WasteOnBoard.DORBENO.GPS;
using System.Diagnostics;
using System.CodeDom.Compiler;


namespace WasteOnBoard.DORBENO.Container
{
	[Register ("ReportContainerCell")]
	public class ReportContainerCell : UITableViewCell, ICardItem
	{
		public static readonly NSString Key = new NSString ("ReportContainerCell");
		public static readonly UINib Nib;

		[Outlet]
		UIButton btnOpenMap { get; set; }

		[Outlet]
		UIButton btnReport { get; set; }

		[Outlet]
		UIButton btnState { get; set; }

		[Outlet]
		UILabel lblState { get; set; }

		static ReportContainerCell ()
		{
			Nib = UINib.FromName ("ReportContainerCell", NSBundle.MainBundle);
		}

		protected ReportContainerCell (IntPtr handle) : base (handle)
		{
		}

		public event EventHandler CardItemUpdated
		{
			add { }
			remove { }
		}

		private static bool IsPhone
		{
			get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
		}

		Session _session;
		public Session Session
		{
			set { _session = value;}
		}

		private Job _job;
		public Job Job
		{
			set { _job = value; }
		}

        public UIView CardView
        {
            get { return this; }
        }

        public void UpdateView()
        {
            switch(_job.LocationStage)
            {
                case Job.LocationReportingState.NotReported:
                   OpenMap();
                    break;
                case Job.LocationReportingState.ReportedOutside:

                    UpdateButton(btnReport, false);
                    btnState.SetImage(UIImage.FromBundle("greenSpot"), UIControlState.Normal);
                    break;
                case Job.LocationReportingState.ReportedInside:
                    
                    UpdateButton(btnReport, false);
                    UpdateButton(btnState, true);
                    btnState.SetImage(UIImage.FromBundle("greenSpot"), UIControlState.Normal);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void UpdateButton(UIButton button, bool enabled)
        {
            button.Layer.CornerRadius = 1f;
            button.Layer.BorderWidth = 0.5f;
            button.Layer.BorderColor = UIColor.Gray.CGColor;
            button.Enabled = enabled;
            if (enabled)
            {
                button.SetTitleColor(MyColorManager.FromUIColor(ColorConst.ButtonOn), UIControlState.Normal);
            }
            else
            {
                button.SetTitleColor(UIColor.Gray, UIControlState.Normal);
            }
        }

        private void OpenMap()
        {
            btnOpenMap.Enabled = true;
            btnOpenMap.TouchUpInside += (s1, e1) =>
            {
                var map = new LocateOnMapController(false) { Job = _job, Annotation = new JobAnnotation(_job) };
                WasteOnBoard.Helper.NavHelper.PresentingJobVC.NavigationController.PushViewController(map, true);
                map.OnProcessFinished += (sender, e) =>
                {
                    WasteOnBoard.Helper.NavHelper.PresentingJobVC.NavigationController.PopViewController(true);


                    if (map.Result.HasValue)
                    {
                        GetAddresByLatLng(map.Result.Value.Latitude, map.Result.Value.Longitude);
                        _job.JobAddress.Latitude = map.Result.Value.Latitude;
                        _job.JobAddress.Longitude = map.Result.Value.Longitude;
                    }
                };
            };
        }

        private void ResetLocation()
        {
            btnReport.TouchUpInside += (s, e) =>
                                            {
                                                var controller = new ResetContainerlocationController(_job.JobAddress);
                                                controller.Show(NavHelper.PresentingJobVC);
                                            };
        }

        private void ReportCurrentLocation()
        {
            btnReport.TouchUpInside += async (s, e) =>
                {
                    btnReport.UserInteractionEnabled = false;
                    var locator = Device.LocationProvider;
                    var position = locator.Location;
					
                    var appleButton = s as UIButton;
                    if (position == null)
                    {
                        AppDelegateCommon.SharedInstance.ShowAlert("GPS", "GPS sign cannot be found, please insert manually", "OK");
                        appleButton.UserInteractionEnabled = true;
                    }
                    else
                    {
                        var last = Settings.Instance;
                        
                        if (Settings.Instance.RequirementFlags.Contains(ReportingRequirement.AddressLookup) && last.GoogleApiKey != null)
                        {
                                var controller = new PerformReportingMobilelController();
                                var start = controller.Start(RouteReportType.ContainerLocation);
                                await start.ContinueWith( async (t) =>{
                                    if (t.Result == ReportingResult.Completed)
                                    {
                                        controller.ReportContainerLocation();
                                        _job.LocationStage = Job.LocationReportingState.ReportedInside;
                                        _job.JobAddress.Latitude = _job.GeoLatitude;
                                        _job.JobAddress.Longitude = _job.GeoLongitude;
                                        _job.JobAddress.State = JobAddressState.Reported;
                                        await Task.Run(() => _session.ReportContainerLocation(_job.JobAddress));
                                        UpdateButton(btnReport, false);
                                        UpdateButton(btnState, true);
                                        btnState.SetImage(UIImage.FromBundle("greenSpot"), UIControlState.Normal);
                                    }
                                    else if(t.Result == ReportingResult.Failed)
                                    {
                                        _job.JobAddress?.ResetLocation();
                                        UpdateButton(btnReport, false);
                                    }
                                    appleButton.UserInteractionEnabled = true;
                                },
                                TaskScheduler.FromCurrentSynchronizationContext());
                         
                        }
                        else if (Settings.Instance.RequirementFlags.Contains(ReportingRequirement.InGeoFence))
                        {
                                var controller = new PerformReportingMobilelController();
                                var start = controller.Start(RouteReportType.ContainerLocation);
                                start.ContinueWith(
                                    (t) =>
                                               {
                                                   if (t.Result== ReportingResult.Completed)
                                                   {
                                                       _session.ReportContainerLocation(_job.JobAddress);
                                                       _job.JobAddress.State = JobAddressState.Reported;
                                                       _job.LocationStage = Job.LocationReportingState.ReportedInside;
                                                       _job.JobAddress.Latitude = _job.GeoLatitude;
                                                       _job.JobAddress.Longitude = _job.GeoLongitude;
                                                       UpdateButton(btnReport, false);
                                                       UpdateButton(btnState, true);
                                                       btnState.SetImage(UIImage.FromBundle("greenSpot"), UIControlState.Normal);
                                                   }
                                                   else if(t.Result== ReportingResult.Failed)
                                                   {
                                                       _job.JobAddress?.ResetLocation();
                                                       UpdateButton(btnReport, false);
                                                   }
                                                   appleButton.UserInteractionEnabled = true;
                                               },
                                    TaskScheduler.FromCurrentSynchronizationContext());
                        }
                    }



                };
        }

        private async void GetAddresByLatLng(double? lat,double? lng)
        {
            var task = new GPS.CoordinateTask();
            _job.JobAddress.FullAddress = await task.GetAddress(lat.Value, lng.Value);
            UpdateAddresLabel(_job.JobAddress.FullAddress);
            _session.ReportContainerLocation(_job.JobAddress);
        }

        private void UpdateAddresLabel(string text)
        {
            if (text != null && !text.Contains("undefined"))
            {
                ((UILabel)Superview.ViewWithTag(8)).Text = "Address: " + text;
            }
        }

        private void ReportContainerLocation()
        {
            var controller = new ReportContainerLocationController(_job.JobAddress, true);
            controller.Show(NavHelper.PresentingJobVC);
            controller.OnProcessFinished += (sender, e) =>
            {
            };
        }


                    [System.Runtime.CompilerServices.CompilerGenerated]
            [System.Diagnostics.DebuggerHidden]
            [GeneratedCode("Xamarin.Designer", "3.0.0.0")]
            void ReleaseDesignerOutlets()
            {
            }

    }
}

/*
 * Table cell card for one waste processor on a route. Its write-only setters store each value and
 * put it into the matching label, while the coordinates are kept for navigation and the map pin.
 * The EBA info sets the activation button. AwakeFromNib wires three buttons: toggling and
 * reporting activation, pushing the transport document with a processor pin, and starting
 * navigation to the processor. Resize sets the card's height from how many lines the two labels
 * need.
 */
using System;
using CoreLocation;
using Foundation;
using MonoTouch.Dialog;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.EBA;
using WasteOnBoard.Helper;
using WasteOnBoard.JobDetail.Transport;
using WasteOnBoard.UIViewControllers;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard.RouteDetail
{
	[Register ("RouteWasteProcessor")]
	public partial class RouteWasteProcessor : UITableViewCell, IUpdatableView, ICardItem
	{
		public static readonly UINib Nib = UINib.FromName ("RouteWasteProcessorCell", NSBundle.MainBundle);
		private const string LogSource = "RouteWasteProcessor";
		/// <summary>
		/// Title given to the processor's map pin.
		/// </summary>
		public static readonly string UnknownStr = "Unknown";

		private string wfn;
        private string _processor;
        private string _waste;
        private double _latitude;
        private double _longitude;
        private EbaInfo _info;

#pragma warning disable 108
        public RouteWasteProcessor (IntPtr handle) : base (handle)
		{

		}
#pragma warning restore 108

        /// <summary>
        /// Each display setter needs the outlets, so it is usable only once the nib has loaded.
        /// </summary>
        public string Waste
        {
			set
			{
				_waste = value;
				lblWaste.Text = value;
            }
        }

        public string Processor
        {
			set
			{
				_processor = value;
				lblProcessor.Text = value;
            }
        }

        public string Wfn
        {
			set
			{
				wfn = value;
				lblWfn.Text = value;
			}
        }

        /// <summary>
        /// The coordinates have no label. They feed the map pin in ShowEbaDetail and the navigation
        /// start.
        /// </summary>
        public double Latitude
        {
			set
			{
				_latitude = value;
            }
        }

        public double Longitude
        {
			set
			{
				_longitude = value;
            }
        }

		public EbaInfo Info
        {
            set
            {
                _info = value;
                // With no info the button shows as selected, that is, active.
                if (value != null)
                    btnActivated.Selected = !value.Deactivated;
                else btnActivated.Selected = true;
            }
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            // The handlers are attached once the nib outlets exist.
            btnActivated.TouchUpInside += DeOrActivateEba;

            btnDetail.TouchUpInside += ShowEbaDetail;

            btnNav.TouchUpInside += StartNavigationHandler;
        }

        private void DeOrActivateEba(object sender, EventArgs e)
        {
            // When the button's state differs from the info's active state, that state is stored
            // and reported. The exception is deactivating while the selected job is being worked,
            // which flips the button back. When the two agree, or no info is set, the button is
            // only flipped.
            if (_info != null && btnActivated.Selected != !_info.Deactivated)
            {
                // status is 1 for an active (selected) button and 0 for an inactive one.
                int status = btnActivated.Selected ? 1 : 0;

                var lastJob = AppDelegateCommon.SharedInstance.Session?.SelectedJob;

                if (status == 0 && lastJob != null && lastJob.JobStatus == JobStatus.Processing)
                    btnActivated.Selected = !btnActivated.Selected;

                else
                {
                    _info.Deactivated = status == 0;
                    AppDelegateCommon.SharedInstance.Session.ActivatedEba(!_info.Deactivated, _info.DocumentNr, _info.RouteId, _info.WfnNr);
                }
            }
            else
            {
                btnActivated.Selected = !btnActivated.Selected;
            }
        }

        private void ShowEbaDetail(object sender, EventArgs e)
        {
            try
            {
				// A null info is passed on as it is. Any exception while building or pushing the
				// screen is logged.
				var ebaDetail = new TransportDocumentPresentController(_info);
				
				ebaDetail.IsWasteProcessor = true;
				ebaDetail.ProcessorPin = new BusinessPinAnnotation(_latitude, _longitude, UnknownStr);
				AppDelegateCommon.SharedInstance.Session.PushViewController(ebaDetail);
            }
            catch (Exception exception)
            {
				Logger.Error (LogSource, exception);
            }
        }

        private void StartNavigationHandler(object sender, EventArgs e)
        {
			var tracker = AppDelegateCommon.SharedInstance;

            // With location services off, only an event is tracked; no alert is shown here.
            if (CLLocationManager.LocationServicesEnabled)
            {
				NavigationAppDorbeno.Start (_latitude, _longitude, _processor);
				tracker.TrackEvent("ActionPressed", "StartNavigationPressed", LogSource, 0);

            }
            else
            {
				tracker.TrackEvent("ActionPressed", "StartNavigationPermissionAlert", LogSource, 0);
            }
            
        }

		public void UpdateView()
		{
			// Applies the stored info to the button again.
			Info = _info;
		}

		private void Resize()
		{
			// Each label is measured at a 184-point width with word wrap.
			var lblProcessorSize = lblProcessor.StringSize(lblProcessor.Text, lblProcessor.Font, 184f, UILineBreakMode.WordWrap);
			var lblWasteSize = lblWaste.StringSize(lblWaste.Text, lblWaste.Font, 184f, UILineBreakMode.WordWrap);

			var width = CardView.Frame.Width;

			// Each label counts one 23-point row when its text fits within 184 points, else two,
			// and 28 is added. Example: a short waste name and a long processor name give 23 + 46
			// + 28 = 97. The width stays unchanged.
			CardView.Frame = new CoreGraphics.CGRect(CardView.Frame.X, CardView.Frame.Y,
													 width,
													 (lblWasteSize.Width < 184 ? 23 : 23 * 2) + (lblProcessorSize.Width < 184f ? 23 : 23 * 2) + 28);
		}

		public event EventHandler CardItemUpdated;

		public UIView CardView
		{
			get
			{
				return this.ContentView;
			}
		}

		[Outlet]
		UIButton btnActivated { get; set; }

		[Outlet]
		UIButton btnDetail { get; set; }

		[Outlet]
		UIButton btnNav { get; set; }

		[Outlet]
		UILabel lblProcessor { get; set; }

		[Outlet]
		UILabel lblWaste { get; set; }

		[Outlet]
		UILabel lblWfn { get; set; }

		/// <summary>
		/// Disposes each outlet that is set and clears its reference.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (btnActivated != null) {
				btnActivated.Dispose ();
				btnActivated = null;
			}

			if (btnDetail != null) {
				btnDetail.Dispose ();
				btnDetail = null;
			}

			if (btnNav != null) {
				btnNav.Dispose ();
				btnNav = null;
			}

			if (lblProcessor != null) {
				lblProcessor.Dispose ();
				lblProcessor = null;
			}

			if (lblWaste != null) {
				lblWaste.Dispose ();
				lblWaste = null;
			}

			if (lblWfn != null) {
				lblWfn.Dispose ();
				lblWfn = null;
			}
		}

		#region -- MyDocumentInteractionControllerDelegate -- 

		public class MyDocumentInteractionControllerDelegate : UIDocumentInteractionControllerDelegate
		{
		}

		#endregion
	}
}

/*
 * Shows one truck as a list row: index, online status, truck, driver and route numbers, last
 * update time, an unread-message badge and the date of any loaded GPS trail. Setting Truck moves
 * the GpsTrailLoadStarted and GpsTrailLoadEnded subscriptions to the new truck. Those events
 * refresh the load and detail buttons through UpdateGpsTrailStatus, while UpdateView redraws every
 * field from the current truck. The load button first opens a DateSelectController, in a popover
 * on tablets and modally otherwise, and only Done raises LoadGpsTrailClicked. The detail button
 * raises ShowDetailClicked directly. Both events pass the truck as sender.
 */
using System;
using System.Linq;
using UIKit;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Foundation;
using System.CodeDom.Compiler;

namespace Dalvaria.WasteOnBoard.UILib.TruckList
{
	[Register("TruckItemViewController")]
	public partial class TruckItemViewController : UIViewController
	{		
		/// <summary>
		/// Set only while the date picker is showing in a popover on a tablet; null otherwise.
		/// </summary>
		private UIPopoverController m_popOver = null;
		private Truck m_truck;
		/// <summary>
		/// Holds the last value given to ShowLoadGpsButton; the next field does the same for
		/// ShowDetailButton.
		/// </summary>
		private bool m_showLoadGpsButton;
		private bool m_showDetailButton;

		/// <summary>
		/// Static images are shared by every row and loaded only on the first ViewDidLoad.
		/// </summary>
		private static UIImage _imgPinGreen = null;
		private static UIImage _imgPinGrey = null;
		private static UIImage _imgPinRed = null;
		private static UIImage _imgPinWhite = null;
		/// <summary>
		/// Created in ViewDidLoad, so the view must be loaded before UpdateView runs.
		/// </summary>
		private CustomBadgeView m_unreadMsgCountBadge;

		private static UIImage _imgWarning = null;
		private static UIImage _imgError = null;
		private static UIImage _imgStopped = null;
		private static UIImage _imgLoggedOff = null;



		/// <summary>
		/// The null bundle makes the nib named TruckItemViewController load from the main bundle.
		/// </summary>
		public TruckItemViewController()
			: base("TruckItemViewController", null)
		{
		}

		public override void DidReceiveMemoryWarning()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning();
		}

		#region View lifecycle

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

			// Each null check loads its image once per process; every later row reuses the static
			// copy.
			if(_imgPinGreen == null)
				_imgPinGreen = UIImage.FromFile("Images/Map/PinGreen.png");

			if(_imgPinGrey == null)
				_imgPinGrey = UIImage.FromFile("Images/Map/PinGrey.png");

			if(_imgPinRed == null)
				_imgPinRed = UIImage.FromFile("Images/Map/PinRed.png");

			if(_imgPinWhite == null)
				_imgPinWhite = UIImage.FromFile("Images/Map/PinWhite.png");

			if(_imgWarning == null)
				_imgWarning = UIImage.FromFile("Images/Map/PinYellowWarning.png");

			if(_imgError == null)
				_imgError = UIImage.FromFile("Images/Map/PinRedError.png");

			if(_imgStopped == null)
				_imgStopped = UIImage.FromFile("Images/Map/PinGreyStopped.png");

			if(_imgLoggedOff == null)
				_imgLoggedOff = UIImage.FromFile("Images/Map/PinGreyLoggedOff.png");

			btnLoadGpsTrail.TouchUpInside += new EventHandler(HandleTouchUpInsideLoadGpsTrail);
			btnShowDetail.TouchUpInside += new EventHandler(HandleTouchUpInsideShowDetail);

			// the count of the driver's unread messages, beside the truck's number
			m_unreadMsgCountBadge = new CustomBadgeView(null, 1f, false) { Hidden = true };
			// The badge covers the rightmost 30pt of the truck number label, at the same top and
			// height. For a label spanning x 100 to 200, the badge starts at x 170.
			m_unreadMsgCountBadge.Frame = new CoreGraphics.CGRect(labTruckNum.Frame.Right - 30, labTruckNum.Frame.Top, 30, labTruckNum.Frame.Height);
			View.AddSubview(m_unreadMsgCountBadge);
		}

		void HandleTouchUpInsideShowDetail (object sender, EventArgs e)
		{			
			OnShowDetailClicked();
		}

		void HandleTouchUpInsideLoadGpsTrail (object sender, EventArgs e)
		{
			// The picker opens on the server's current date.
			var selector = new DateSelectController { SelectedDate = Server.Instance.CurrDate };
			// Cancelling only closes the picker and raises no event.
			selector.Cancelled += (a, c) => DismissPopOverOrModalView();
			selector.Done += (a,c)=>
			{
				DismissPopOverOrModalView();
				// The picker is closed before LoadGpsTrailClicked is raised.
				OnLoadGpsTrailClicked();
			};
			
			if(SettingsDlg.IsRunningOnTablet) {
				m_popOver = new UIPopoverController(selector);
				// The popover height is 44 + 3*44 + 2*8 = 192pt.
				m_popOver.PopoverContentSize = new CoreGraphics.CGSize(320, 44 + 3 * 44 + 2 * 8);
				// The anchor is the button frame converted into this view's coordinates, matching
				// the View passed as the target.
				m_popOver.PresentFromRect(btnLoadGpsTrail.Superview.ConvertRectToView(btnLoadGpsTrail.Frame,this.View), View, UIPopoverArrowDirection.Any, true);
			}else{
				PresentViewController(selector, true, null);
			}
		}

		/// <summary>
		/// Closes whichever presentation HandleTouchUpInsideLoadGpsTrail used: the popover on
		/// tablets, otherwise the modal.
		/// </summary>
		private void DismissPopOverOrModalView()
		{
			if(m_popOver!=null){
				m_popOver.Dismiss(true);
				m_popOver = null;
			}else{
				// With no popover and nothing presented, the call does nothing.
				if(PresentedViewController!=null)
				{
					DismissViewController(true, null);
				}
			}
		}
		
		
		public override void ViewDidUnload()
		{
			base.ViewDidUnload();
			
			btnLoadGpsTrail.TouchUpInside -= new EventHandler(HandleTouchUpInsideLoadGpsTrail);			

			ReleaseDesignerOutlets();
		}



		#endregion




		/// <summary>
		/// Unhooks the previous truck before hooking the new one. Without this, a reused row would
		/// keep updating for a truck it no longer shows.
		/// </summary>
		public Truck Truck
		{
			// Assigning the same truck again removes and then re-adds the handlers, which leaves
			// exactly one subscription for each event.
			set
			{
				if(m_truck!=null)
				{
					m_truck.GpsTrailLoadStarted -= new EventHandler(HandleGpsTrailLoadStarted);
					m_truck.GpsTrailLoadEnded -= new EventHandler<Truck.GpsTrailLoadEndedEventArgs>(HandleGpsTrailLoadEnded);
				}

				m_truck = value;

				if(m_truck!=null)
				{
					// From here on the truck's trail-load events call UpdateGpsTrailStatus on this
					// row.
					m_truck.GpsTrailLoadStarted += new EventHandler(HandleGpsTrailLoadStarted);
					m_truck.GpsTrailLoadEnded += new EventHandler<Truck.GpsTrailLoadEndedEventArgs>(HandleGpsTrailLoadEnded);
				}
			}
		}

		public bool ShowLoadGpsButton
		{
			set
			{
				m_showLoadGpsButton = value;
				// Touches the outlet, so set it only after the view is loaded.
				btnLoadGpsTrail.Hidden = !m_showLoadGpsButton;
			}
		}

		public bool ShowDetailButton
		{
			set
			{
				m_showDetailButton = value;
				btnShowDetail.Hidden = !m_showDetailButton;
			}
		}

		public event EventHandler LoadGpsTrailClicked;

		public event EventHandler ShowDetailClicked;

		/// <summary>
		/// The truck shown is the sender, so the list can act on it.
		/// </summary>
		void OnLoadGpsTrailClicked()
		{
			// Nothing is raised when no handler is attached.
			if(LoadGpsTrailClicked!=null)
				LoadGpsTrailClicked(m_truck, EventArgs.Empty);
		}

		void OnShowDetailClicked()
		{
			if(ShowDetailClicked!=null)
				ShowDetailClicked(m_truck, EventArgs.Empty);
		}

		void HandleGpsTrailLoadStarted (object sender, EventArgs e)
		{
			UpdateGpsTrailStatus();
		}

		void HandleGpsTrailLoadEnded (object sender, Truck.GpsTrailLoadEndedEventArgs e)
		{
			UpdateGpsTrailStatus();
		}

		/// <summary>
		/// When the truck is not loading, the load button is enabled with its download icon, and
		/// the detail button is enabled only once a trail exists. While loading, both buttons are
		/// disabled and the load icon is removed.
		/// </summary>
		void UpdateGpsTrailStatus()
		{
			if(m_truck==null || !m_truck.GpsTrailLoading)
			{
				imgGpsTrailStatus.Image = null;
				btnLoadGpsTrail.Enabled = true;
				btnLoadGpsTrail.SetImage(UIImage.FromBundle("Images/Fleet/IconDownload.png"), UIControlState.Normal);
				btnShowDetail.Enabled = m_truck.GpsTrail!=null;
			}else{
				imgGpsTrailStatus.Image = null;
				btnLoadGpsTrail.Enabled = false;
				btnLoadGpsTrail.SetImage(null, UIControlState.Normal);
				btnShowDetail.Enabled = false;
			}
		}

		public void UpdateView()
		{
			if(m_truck!=null){
				
				#region Gps Trail Status

				// Runs first; the GPS trail section further down sets the same buttons again, so
				// its settings are the ones that remain.
				UpdateGpsTrailStatus();
				#endregion

				#region Index

				// Index is nullable, and having no value leaves the label empty.
				if(m_truck.Index.HasValue){
					labIndex.Text = m_truck.Index.Value.ToString();
				}else{
					labIndex.Text = null;
				}
				#endregion
				#region Status

				if(m_truck.IsLoggedOn){
					labStatus.Text = "Online";
					labStatus.TextColor = UIColor.FromRGBA(0.2f, 0.7f, 0.11f, 1.0f);
				}else{
					labStatus.Text = "Offline";
					labStatus.TextColor = UIColor.FromRGBA(0.64f, 0.65f, 0.61f, 1.0f);
				}

				#endregion
				#region Status Icon

				// Every truck gets the white pin here. If that image failed to load, the previous
				// icon stays.
				UIImage img = _imgPinWhite;
				if(img!=null)
					imageStatusIcon.Image = img;

				#endregion
				#region Truck Num

				// Blank or whitespace-only values show "-" in this field and in the next two.
				if(!string.IsNullOrWhiteSpace(m_truck.TruckNo)){
					labTruckNum.Text = m_truck.TruckNo;
				}else{
					labTruckNum.Text = "-";
				}

				#endregion
				#region Driver Name

				if(!string.IsNullOrWhiteSpace(m_truck.DriverName)){
					labDriverName.Text = m_truck.DriverName;
				}else{
					labDriverName.Text = "-";
				}

				#endregion
				#region Route Num

				if(!string.IsNullOrWhiteSpace(m_truck.RouteNo))
					labRouteNum.Text = m_truck.RouteNo;
				else
					labRouteNum.Text = "-";

				#endregion
				#region Last Update Date

				// Converted from UTC to the device's local time, then formatted with the current
				// culture's default date and time pattern.
				labLastUpdateTime.Text = m_truck.UTCDateTime.ToLocalTime().ToString();

				#endregion
				#region Number of unread messages

				// A count of 4 shows "4", and zero hides the badge. AdjustBadgeSize runs after the
				// text changes so that the badge fits the new text.
				if(m_truck.DriverMessages.AmountOfUnreadMessage>0)
				{
					var txt = m_truck.DriverMessages.AmountOfUnreadMessage.ToString();
					// Counts above 9 are shown as "9+" to keep the badge small.
					if(m_truck.DriverMessages.AmountOfUnreadMessage>9){
						txt="9+";
					}
					m_unreadMsgCountBadge.BadgeText = txt;					
					m_unreadMsgCountBadge.AdjustBadgeSize();
					m_unreadMsgCountBadge.Hidden = false;
				}
				else
				{
					m_unreadMsgCountBadge.Hidden = true;
				}
				
				#endregion
				#region Gps Trail Date

				// With a trail, the load button is enabled, and the detail button is shown and
				// enabled unless a new load is running. The date label comes from the trail's
				// stats.
				if(m_truck.GpsTrail!=null)
				{
					imgGpsTrailStatus.Image = null;
					btnLoadGpsTrail.Enabled = true;
					btnLoadGpsTrail.SetImage(UIImage.FromBundle("Images/Fleet/IconDownload.png"), UIControlState.Normal);
					btnShowDetail.Enabled = !m_truck.GpsTrailLoading;
					btnShowDetail.Hidden = false;
					var trackStat = m_truck.GpsTrail.GetStats();
					string trackDate;
					string trackTimeRange;
					// A trail with no end date is shown as "start - ?".
					if(trackStat.EndDate==null || trackStat.EndDate.IsNull()){
						trackDate = trackStat.StartDate.ToString("d");
						trackTimeRange = trackStat.StartDate.ToString("t") + " - ?";
					}else if(trackStat.StartDate.Date == trackStat.EndDate.Date){
						trackDate = trackStat.StartDate.ToString("d");
						trackTimeRange = trackStat.StartDate.ToString("t") + " - " + trackStat.EndDate.ToString("t");
					}else{
						// Trails that run across midnight show both dates.
						trackDate = trackStat.StartDate.ToString("d") + " - " + trackStat.EndDate.ToString("d");
						trackTimeRange = trackStat.StartDate.ToString("t") + " - " + trackStat.EndDate.ToString("t");
					}
						labGpsTrailDate.Text = trackDate;
					}else{
						// Without a trail, UpdateGpsTrailStatus runs last and sets the load button
						// from the truck's loading state.
						labGpsTrailDate.Text = "No GPS Trail";
						btnShowDetail.Enabled = false;
						// The detail button stays visible only while a trail is loading.
						btnShowDetail.Hidden = !m_truck.GpsTrailLoading;
						UpdateGpsTrailStatus();
					}

					#endregion
			}else{
				#region Clear All

				// Without a truck, every field is cleared and both buttons are disabled, so a
				// reused row shows nothing stale.
				m_unreadMsgCountBadge.Hidden = true;
				labGpsTrailDate.Text = null;
				labIndex.Text = null;
				labStatus.Text = null;
				imageStatusIcon.Image = null;
				labTruckNum.Text = null;
				labDriverName.Text = null;
				labRouteNum.Text = null;
				labLastUpdateTime.Text = null;
				btnLoadGpsTrail.Enabled = false;
				btnShowDetail.Enabled = false;
				imgGpsTrailStatus.Image = null;
				#endregion
			}
		}

		public nfloat ContentHeightForTableViewCell
		{
			// The row height does not depend on the truck's data.
			get{
				// Fixed height; the hosting cell adds its own padding on top of this.
				return 260;
			}
		}

		#region Outlets

		[Outlet]
		private UIImageView imageIcon { get; set; }

		[Outlet]
		private UILabel labGpsTrailDate { get; set; }

		[Outlet]
		private UILabel labIndex { get; set; }

		[Outlet]
		private UILabel labStatus { get; set; }

		[Outlet]
		private UIImageView imageStatusIcon { get; set; }

		[Outlet]
		private UILabel labTruckNum { get; set; }

		[Outlet]
		private UILabel labDriverName { get; set; }

		[Outlet]
		private UILabel labRouteNum { get; set; }

		[Outlet]
		private UILabel labLastUpdateTime { get; set; }

		[Outlet]
		private UIButton btnLoadGpsTrail { get; set; }

		[Outlet]
		private UIButton btnShowDetail { get; set; }

		[Outlet]
		private UIImageView imgGpsTrailStatus { get; set; }

		[Outlet]
		private UIActivityIndicatorView activityLoading { get; set; }

		/// <summary>
		/// Disposes each bound outlet and sets it to null; it is called from ViewDidUnload.
		/// </summary>
		private void ReleaseDesignerOutlets()
		{
			if (imageIcon != null) {
				imageIcon.Dispose();
				imageIcon = null;
			}

			if (labGpsTrailDate != null) {
				labGpsTrailDate.Dispose();
				labGpsTrailDate = null;
			}

			if (labIndex != null) {
				labIndex.Dispose();
				labIndex = null;
			}

			if (labStatus != null) {
				labStatus.Dispose();
				labStatus = null;
			}

			if (imageStatusIcon != null) {
				imageStatusIcon.Dispose();
				imageStatusIcon = null;
			}

			if (labTruckNum != null) {
				labTruckNum.Dispose();
				labTruckNum = null;
			}

			if (labDriverName != null) {
				labDriverName.Dispose();
				labDriverName = null;
			}

			if (labRouteNum != null) {
				labRouteNum.Dispose();
				labRouteNum = null;
			}

			if (labLastUpdateTime != null) {
				labLastUpdateTime.Dispose();
				labLastUpdateTime = null;
			}

			if (btnLoadGpsTrail != null) {
				btnLoadGpsTrail.Dispose();
				btnLoadGpsTrail = null;
			}

			if (btnShowDetail != null) {
				btnShowDetail.Dispose();
				btnShowDetail = null;
			}

			if (imgGpsTrailStatus != null) {
				imgGpsTrailStatus.Dispose();
				imgGpsTrailStatus = null;
			}

			if (activityLoading != null) {
				activityLoading.Dispose();
				activityLoading = null;
			}
		}

		#endregion
	}
}

/*
 * Shows a job's general details in a table cell and lets the driver call the contact or start
 * navigation to the site. Setting Job fills the labels, stores the contact and the coordinates,
 * and then pulls the shared session through the Session setter. That setter adds the date, time,
 * service description and route line, hides the text button and rebuilds the inner info table
 * through UpdateSize. The button handlers are attached once when the nib wakes and read the job
 * and coordinates from the last Job assignment, so Job must be set before any tap. When a stored
 * coordinate is zero, navigation first geocodes the address label on a worker thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MonoTouch.Dialog;
using Foundation;
using UIKit;
using CoreGraphics;
using MessageUI;
using Artem.Google.Net;

using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard.JobDetail
{
	[Register ("GeneralInfoCell")]
	public partial class GeneralInfoCell : UITableViewCell, IUpdatableView
	{
		public static readonly NSString Key = new NSString ("GeneralInfoCell");
		private static GeneralInfoStyle _generalInfoStyle;
		
		public GeneralInfoCell (IntPtr handle) : base (handle)
		{
		}

		#region Outlets

		[Outlet]
		UIButton btnCall { get; set; }

		[Outlet]
		UIButton btnSendSms { get; set; }

		[Outlet]
		UIButton btnStartNavigation { get; set; }

		[Outlet]
		UILabel labAddrLine1 { get; set; }

		[Outlet]
		UILabel labContactName { get; set; }

		[Outlet]
		UILabel labContactPhone2 { get; set; }

		[Outlet]
		UILabel labContainterAttributes { get; set; }

		[Outlet]
		UILabel labDirection { get; set; }

		[Outlet]
		UILabel labDocketNum { get; set; }

		[Outlet]
		UILabel labInfoLine1 { get; set; }

		[Outlet]
		UILabel labInfoLine2 { get; set; }

		[Outlet]
		UILabel labInfoLine3 { get; set; }

		[Outlet]
		UILabel labInfoLine4 { get; set; }

		[Outlet]
		UILabel labJobNum { get; set; }

		[Outlet]
		UILabel labJobRouteLineNum { get; set; }

		[Outlet]
		UILabel labServiceDate { get; set; }

		[Outlet]
		UILabel labServiceDesc { get; set; }

		[Outlet]
		UILabel labServiceTime { get; set; }

		[Outlet]
		UILabel labSiteName { get; set; }

		[Outlet]
		UILabel labWasteType { get; set; }

		[Outlet]
		UITableView tvInfoLines { get; set; }

		/// <summary>
		/// Disposes each outlet that is still set and nulls it, so a second call finds nothing left
		/// to dispose.
		/// </summary>
		private void ReleaseDesignerOutlets()
		{
			if (btnCall != null) {
				btnCall.Dispose ();
				btnCall = null;
			}
			if (btnSendSms != null) {
				btnSendSms.Dispose ();
				btnSendSms = null;
			}
			if (btnStartNavigation != null) {
				btnStartNavigation.Dispose ();
				btnStartNavigation = null;
			}
			if (labAddrLine1 != null) {
				labAddrLine1.Dispose ();
				labAddrLine1 = null;
			}
			if (labContactName != null) {
				labContactName.Dispose ();
				labContactName = null;
			}
			if (labContactPhone2 != null) {
				labContactPhone2.Dispose ();
				labContactPhone2 = null;
			}
			if (labContainterAttributes != null) {
				labContainterAttributes.Dispose ();
				labContainterAttributes = null;
			}
			if (labDirection != null) {
				labDirection.Dispose ();
				labDirection = null;
			}
			if (labDocketNum != null) {
				labDocketNum.Dispose ();
				labDocketNum = null;
			}
			if (labInfoLine1 != null) {
				labInfoLine1.Dispose ();
				labInfoLine1 = null;
			}
			if (labInfoLine2 != null) {
				labInfoLine2.Dispose ();
				labInfoLine2 = null;
			}
			if (labInfoLine3 != null) {
				labInfoLine3.Dispose ();
				labInfoLine3 = null;
			}
			if (labInfoLine4 != null) {
				labInfoLine4.Dispose ();
				labInfoLine4 = null;
			}
			if (labJobNum != null) {
				labJobNum.Dispose ();
				labJobNum = null;
			}
			if (labJobRouteLineNum != null) {
				labJobRouteLineNum.Dispose ();
				labJobRouteLineNum = null;
			}
			if (labServiceDate != null) {
				labServiceDate.Dispose ();
				labServiceDate = null;
			}
			if (labServiceDesc != null) {
				labServiceDesc.Dispose ();
				labServiceDesc = null;
			}
			if (labServiceTime != null) {
				labServiceTime.Dispose ();
				labServiceTime = null;
			}
			if (labSiteName != null) {
				labSiteName.Dispose ();
				labSiteName = null;
			}
			if (labWasteType != null) {
				labWasteType.Dispose ();
				labWasteType = null;
			}
			if (tvInfoLines != null) {
				tvInfoLines.Dispose ();
				tvInfoLines = null;
			}
		}
		#endregion

		/// <summary>
		/// The nib's buttons are in: call, text and navigate to the customer.
		/// </summary>
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			WireUpEvents ();
		}

		#region Public Properties
		public GeneralInfoStyle Style { get; set; }
		#endregion

		// The job shown; its call-in contact fills the contact labels.
		private Job ContactInfo {
			get { return m_job; }
			// Setting this also stores m_job, which the Session setter prefers over the session's
			// selected job.
			set {
				m_job = value;
				labContactName.Text = value.CallInContact;
				labContactPhone2.Text = value.CallInPhone2;
			}
		}
		private Job m_job;

		/// <summary>
		/// Write-only setters that only forward text to their labels; nothing can read these values
		/// back.
		/// </summary>
		private string Direction { set { labDirection.Text = value; } }
		private string DocketNum { set { labDocketNum.Text = value; } }
		private string JobNum { set { labJobNum.Text = value; } }
		private string AddressLine1 { set { labAddrLine1.Text = value; } }
		private string LineInfo1 { set { labInfoLine1.Text = value; } }
		private string LineInfo2 { set { labInfoLine2.Text = value; } }
		private string LineInfo3 { set { labInfoLine3.Text = value; } }
		private string LineInfo4 { set { labInfoLine4.Text = value; } }

		/// <summary>
		/// AwakeFromNib calls this, so each button gets one handler per loaded cell; a second call
		/// would attach duplicates and run each action twice per tap.
		/// </summary>
		private void WireUpEvents()
		{
			btnCall.TouchUpInside += BtnCall_TouchUpInside;
			btnSendSms.TouchUpInside += HandleSendSmsTouchUpInside;
			btnStartNavigation.TouchUpInside += HandleTouchUpInsideStartNavigation;
		}

		private void BtnCall_TouchUpInside(object sender, EventArgs e)
		{
			// Takes the first non-empty number in the order mobile, second phone, main phone; with
			// no mobile but a second phone set, the second phone is dialled.
			var contactNumber = ContactInfo.CallInMobile;
			if (string.IsNullOrEmpty(contactNumber)) {
				contactNumber = ContactInfo.CallInPhone2;
				if (string.IsNullOrEmpty(contactNumber)) {
					contactNumber = ContactInfo.CallInPhone;
				}
			}

			// When all three are empty no URL is opened and the tap does nothing.
			if (!string.IsNullOrEmpty(contactNumber)) {
				var call = new NSUrl($"tel:{contactNumber}");
				UIApplication.SharedApplication.OpenUrl(call);
			}
		}

		public Job Job {
			set {
				// ContactInfo must be assigned first, because it stores m_job, which the Session
				// setter below reads instead of the session's selected job.
				ContactInfo = value;
				Direction = value.Directions;
				DocketNum = value.DocketNumber;
				JobNum = value.JobNumber;
				AddressLine1 = value.CustAddress1;
				// An empty string is shown when the waste type is missing.
				labWasteType.Text = value.WasteType ?? string.Empty;
				// Pulls the app-wide session through the Session setter, which fills the date,
				// time, service and route labels and calls UpdateSize; a null session skips all of
				// that.
				Session = AppDelegateCommon.SharedInstance.Session;

				var info = value;

				LineInfo1 = info.InfoLine1;
				LineInfo2 = info.InfoLine2;
				LineInfo3 = info.InfoLine3;
				LineInfo4 = info.InfoLine4;

				// The navigate button (attached once, WireUpEvents) goes to the job shown last.
				m_lat = value.GeoLatitude;
				m_lng = value.GeoLongitude;
			}
		}

		// The first geocoder match of the address, or (0, 0) when there is none.
		static (double Latitude, double Longitude) GetPosition(string address)
		{
			// A blocking call, so the navigate handler runs it through Task.Run; a null response
			// is caught by the ?. and is treated like a non-Ok status.
			var response = new GeoClient().GetGeoResponse(new ForwardGeoRequest(address, null, null));
			var result = response?.Status == GeoStatus.Ok ? response.Results.FirstOrDefault() : null;
			return result == null ? default((double, double)) : (result.Location.Latitude, result.Location.Longitude);
		}

		public Session Session {
			set {
				if (value == null)
					return;
				
				// make sure these are initialized and aren't empty strings, or else ServiceId will throw an exception
				var job = m_job ?? value.SelectedJob;
				// Without any job a blank Job is used, so the labels below get an empty date and
				// time and the fallback service text.
				if (job == null) {
					job = new Job();
				}
				
				string info = string.Empty;

				// Routes may be null; then no route is found and the route line stays empty.
				var jobRoute = value.Routes?.Find(r => r.RouteUniqueId == job.RouteId);

				if (jobRoute != null) {
					// A completed job that has no next job in the session shows its route only
					// while the route is Started; any other job shows it once the route's
					// StartTimeEvacuation is set to something other than the default DateTime
					// (year 1).
					if (job.JobStatus == JobStatus.Completed && value.Jobs.NextJobOf(job) == null) {
						var routeByJob = value.Routes.Find(r => r.RouteUniqueId == job.RouteId);
						if (jobRoute.CurrentState == Route.RouteState.Started)
							info = "Route " + routeByJob.DisplayName;
					} else if (jobRoute != null &&
					           jobRoute.StartTimeEvacuation != null &&
					           jobRoute.StartTimeEvacuation.Value.Year != 1)
						info = "Route " + jobRoute.DisplayName;
				}

				// The date comes from ScheduledStartTime, or from ScheduledDate when there is no
				// start time, as a local short date; when both are null the string is empty.
				string date = (job.ScheduledStartTime ?? job.ScheduledDate)?.ToLocalTime().ToShortDateString() ?? string.Empty;
				// The range needs a start, so an end alone shows nothing; start 08:00 with end
				// 10:30 shows "08:00 - 10:30" in a 24-hour culture, and a start alone shows just
				// "08:00".
				string serviceTime = job.ScheduledStartTime == null ? string.Empty : job.ScheduledStartTime.Value.ToLocalTime().ToShortTimeString()
					+ (job.ScheduledEndTime == null ? string.Empty : " - " + job.ScheduledEndTime.Value.ToLocalTime().ToShortTimeString());
				// This line relies on job having been replaced with a new instance above when
				// it was null.
				string serviceId = job.ServiceDescription;

				// A null or empty description is replaced by a fixed text, so the service label is
				// never blank.
				if (string.IsNullOrEmpty(serviceId)) {
					serviceId = "SERVICE ID NOT SPECIFIED";
				}

				labServiceDate.Text = date;
				labServiceTime.Text = serviceTime;

				if (labJobRouteLineNum != null) {
					labJobRouteLineNum.Text = info;
				}

				labServiceDesc.Text = serviceId;

				// never show operator contact button
				btnSendSms.Hidden = true;
				
				// Runs last so the info table copies the label texts that were just set.
				UpdateSize ();
				
				
			}
		}

		/// <summary>
		/// Only asks for a redraw; it does not read the job again.
		/// </summary>
		public void UpdateView()
		{
			SetNeedsDisplay();
		}

		void UpdateSize()
		{
			// In the Slim style the inner table is hidden and left unfilled.
			if (_generalInfoStyle == GeneralInfoStyle.Slim) {
				tvInfoLines.Hidden = true;
				return;
			}

			// Each row pairs a caption with the current text of one label, so the rows show
			// whatever the labels hold at this moment.
			var lines = new List<(string, string)> {
				("Site", labSiteName.Text),
				("Service Id", labServiceDesc.Text),
				("Job", labJobNum.Text),
				("Docket", labDocketNum.Text),
				("Container", labContainterAttributes.Text),
				("Contact", labContactName.Text),
				("Contact Phone", labContactPhone2.Text),
				("Service Date", labServiceDate.Text),
				("Service Time", labServiceTime.Text),
				("Waste Type", labWasteType.Text),
				("Route", labJobRouteLineNum.Text)
			};

			if (lines.Count >= 5) {
				// Sizes the table to show every row without scrolling: eleven rows at a RowHeight
				// of 30 give a height of 330, and the frame is written only when it differs.
				if (tvInfoLines.Frame.Height != lines.Count * tvInfoLines.RowHeight) {
					var f = tvInfoLines.Frame;
					f.Height = (int)(lines.Count * tvInfoLines.RowHeight);
					tvInfoLines.Frame = f;
				}
				// A new data source is built on every call and also assigned as the weak data
				// source; ReloadData then shows the new rows.
				tvInfoLines.DataSource = new JobInfoTableDataSource(lines);
				tvInfoLines.WeakDataSource = tvInfoLines.DataSource;
				tvInfoLines.ReloadData();
				tvInfoLines.Hidden = false;
			}
		}
		
		/// <summary>
		/// Coordinates of the job set last; a zero in either one makes navigation geocode the
		/// address instead.
		/// </summary>
		double m_lat, m_lng;

		void HandleTouchUpInsideStartNavigation(object sender, EventArgs e)
		{
			double lat = m_lat, lng = m_lng;
			// A zero in either coordinate counts as no position, so (52.1, 0) still goes through
			// geocoding.
			if(lng == 0 || lat == 0) {
				// The label text is read at tap time.
				var address = labAddrLine1.Text;
				// Geocoding runs on a worker thread; the continuation switches back to the main
				// thread before it logs or starts navigation.
				Task.Run(() => GetPosition(address))
					.ContinueWith(t => InvokeOnMainThread(() => {
						if (t.IsFaulted) {
							Logger.Error("GeneralInfoCell.GetPosition", t.Exception);
							return;
						}
						// A (0, 0) result means no match, and the tap then has no visible effect.
						if (t.Result != default((double, double)))
							NavigationAppDorbeno.Start(t.Result.Latitude, t.Result.Longitude, address);
					}));
			} else
				NavigationAppDorbeno.Start(lat, lng, labAddrLine1.Text);
		}

		void HandleSendSmsTouchUpInside (object sender, EventArgs e)
		{
			var messageController = new MFMessageComposeViewController();
			messageController.Finished += HandleMessageComposeFinished;
			// When the session has a selected job, that job's mobile number replaces the one from
			// the shown job.
			var mobile = ContactInfo.CallInMobile;
			var jobInfo = AppDelegateCommon.SharedInstance.Session?.SelectedJob;
			if (jobInfo != null)
				mobile = jobInfo.CallInMobile;
			// The capability check comes before the number check; on either failure the unused
			// composer is disposed and an alert explains why.
			if (!MFMessageComposeViewController.CanSendText) {
				messageController.Dispose ();
				new UIAlertView("Cannot send text message", "This device is either not capable of sending text messages, or text messaging is disabled in general settings.", null, "OK").Show();
				return;
			}
			if (string.IsNullOrEmpty (mobile)) {
				messageController.Dispose ();
				new UIAlertView("Cannot send text message", "No phone number available to send SMS", null, "OK").Show();
				return;
			}
			
			messageController.Recipients = new string[] { mobile };
			// Presented from the window's root controller; HandleMessageComposeFinished dismisses
			// it once the user sends or cancels.
			Window.RootViewController.PresentViewController(messageController, true, null);	
		}
		
		
		/// <summary>
		/// Static, so it keeps no reference to the cell; it dismisses whichever composer raised
		/// Finished.
		/// </summary>
		static void HandleMessageComposeFinished (object sender, MFMessageComposeResultEventArgs e)
		{
			((MFMessageComposeViewController)sender).DismissViewController (true, null);
		}
	}
}

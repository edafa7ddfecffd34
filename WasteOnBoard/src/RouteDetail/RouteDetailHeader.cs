/*
 * Header card of the route detail screen. It shows the route's number and description, a state
 * text and a last-update time, and drives the route lifecycle through a start/stop button and a
 * cancel button. Session and Route must both be set. Setting Session subscribes to its Updated
 * event, so session changes redraw the header. UpdateView branches on the trip's route type: "S"
 * shows fixed texts, while "H" and all other types decide whether the button may finish the route.
 * HandleBtnStartStopRoute starts an unstarted route or ends a started one, saving the session
 * around each step.
 */
using System;
using System.Linq;
using System.Globalization;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.DataAccess;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using WasteOnBoard.DORBENO.Break;

namespace WasteOnBoard.RouteDetail
{
	[Register("RouteDetailHeader")]
	public partial class RouteDetailHeader : UITableViewCell , IUpdatableView
	{
		#region Fields

		private const string LogSource = "Routedetail header";
		public static readonly NSString Key = new NSString("RouteDetailHeader");
		public static readonly UINib Nib;
		private static readonly string UnknowStr;
		private static readonly string StatusStr;
		private Session _session;
		
		#endregion

		#region Constructors

		static RouteDetailHeader()
		{
			Nib = UINib.FromName("RouteDetailHeader", NSBundle.MainBundle);

			UnknowStr = "<UNKNOWN>";
			// Template filled with the route state by FormatInvariant.
			StatusStr = "Route is {0}";
			
		}

		public RouteDetailHeader(IntPtr handle)
			: base(handle)
		{
		}

		/// <summary>
		/// The start/stop button starts the route; the cancel button leaves it for the preview.
		/// </summary>
		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
			btnStartStop.TouchUpInside += HandleBtnStartStopRoute;
			btnCancel.TouchUpInside += HandleCancelRoute;
		}
        #endregion
        #region Events

		public event EventHandler OnRouteFinished;
		/// <summary>Raised when the driver leaves the route for the preview before it starts.</summary>
		public event EventHandler OnGotoPreview;
		#endregion

		#region Properties

		public Session Session
		{
			private get { return _session; }
			// The handler is removed before it is added, so assigning the same session twice keeps
			// one subscription. A null session is stored without subscribing.
			set
			{
				_session = value;
				if (value != null)
				{
					value.Updated -= Session_Updated;
					value.Updated += Session_Updated;
				}
			}
		}

		/// <summary>
		/// Write-only from outside. Every use in this class assumes it has been set.
		/// </summary>
		public Route Route { set; private get; }

		/// <summary>The session's jobs on this route.</summary>
		private System.Collections.Generic.List<Dalvaria.WasteOnBoard.Model.Job> RouteJobs => Session.Jobs.Where(j => j.RouteId == Route.RouteUniqueId).ToList();

		#endregion

		#region Private methods

		private void Session_Updated(object sender, EventArgs e)
		{
			UpdateView();
		}

		private void UpdateTotalScreen()
		{
			// On phones both labels are left-aligned and re-margined so the description starts 3
			// points right of the number label's right edge. Other devices keep the nib layout.
			if(IsPhone)
			{
				lblRouteNumber.TextAlignment = UITextAlignment.Left;
				lblRouteDescription.TextAlignment = UITextAlignment.Left;

				//adjust the route label
				var routeMargins = MarginHelper.GetMarginsForPhone(lblRouteNumber.Frame.GetMargins());
				routeMargins.Right = 3;
				lblRouteNumber.ChangeMarginContraints(lblRouteNumber.Constraints, routeMargins);

				//adjust the route description
				var routeDescMargins = MarginHelper.GetMarginsForPhone(lblRouteDescription.Frame.GetMargins());
				routeDescMargins.Left = (float)lblRouteNumber.Frame.Right + 3;
				lblRouteDescription.ChangeMarginContraints(lblRouteDescription.Constraints, routeDescMargins);
			}
			// DisplayName must not be null here. "12 - North loop" gives "12" and "North loop". A
			// name with no hyphen, or nothing before it, goes entirely into the description. An
			// empty name shows the tip site's name instead.
			if (Route.DisplayName.Length > 0)
			{
				var parts = Route.DisplayName.Split(new[] { '-' }, 2);

				if (parts.Length == 1 || parts[0].Trim().Length == 0)
				{
					lblRouteNumber.Text = string.Empty;
					lblRouteDescription.Text = Route.DisplayName;
				}
				else
				{
					lblRouteNumber.Text = parts[0].Trim();
					lblRouteDescription.Text = parts[1].Trim();
				}
			}
			else
			{
				lblRouteNumber.Text = string.Empty;
				lblRouteDescription.Text = Route.TipSite != null ? Route.TipSite.Name : string.Empty;
			}

			
		}

		private void ProcessRegularRoute()
		{
			// Finished routes are left as they are. An unstarted route only gets the not-started
			// state text.
			if (Route.EndTime != null || RouteJobs == null) return;

			if (Route.StartTime == null)
			{
				lblRouteState.Text = StatusStr.FormatInvariant(TextConstants.Route.NotStarted);
			}
			else
			{
				// A started route can finish only when every job has a LeftTime and either no
				// extra waste or a positive weight. For example, a job with ExtraWaste 2 and
				// WeightInKg 0 blocks finishing and disables both buttons. A route with no jobs
				// passes, because All is true on an empty list.
				var allLeftDumped = RouteJobs.All(j => j.LeftTime != null && (j.ExtraWaste == 0 || (j.ExtraWaste != 0 && j.WeightInKg > 0)));

				if (allLeftDumped)
				{
					btnStartStop.SetTitle(TextConstants.Route.FinishRoute, UIControlState.Normal);
					btnStartStop.TouchUpInside -= HandleBtnStartStopRoute;
					// The finish handler sets EndTime and saves before calling
					// HandleBtnStartStopRoute. That method then sees a started route and takes its
					// stop path.
					btnStartStop.TouchUpInside += (sender, e) =>
					{
						Route.EndTime = DateTime.Now;
						SessionManager.Instance.SaveSession(Session);
						HandleBtnStartStopRoute(sender, e);
					};
					btnCancel.Enabled = false;
				}
				else
				{
					btnStartStop.SetTitle(TextConstants.Route.CurrentJobError, UIControlState.Normal);
					btnStartStop.Enabled = false;
					btnCancel.Enabled = false;
				}

				// The start time uses a 12-hour clock with an AM/PM marker in the invariant
				// culture, so 14:30 shows as "02:30 PM".
				lblRouteState.Text = StatusStr.FormatInvariant(TextConstants.Route.Started + " - " + Route.StartTime.DateTimeToTimeStr(CultureInfo.InvariantCulture, "hh:mm tt"));
			}
		}

		private void ProcessHouseHoldRoute()
		{
			if (Route.EndTime != null) return;

			if (Route.StartTime == null)
			{
				lblRouteState.Text = StatusStr.FormatInvariant(TextConstants.Route.NotStarted);
			}
			else
			{
				// Only the first job on the route is checked, and it must exist once the route has
				// started. Finishing needs a call-in contact plus at least one of: a customer id,
				// a first address line, or (when the job lists customer materials) more than 0
				// serviced containers.
				var house = RouteJobs[0];
				var hasContact = house.CallInContact.IsNotEmptyOrNull();
				var hasConstraints = house.CustId.IsNotEmptyOrNull();
				var hasAddressDetails = house.CustAddress1.IsNotEmptyOrNull();
				var hasWste = false;

				if (house.CustomerMaterials != null && house.CustomerMaterials.Count > 0)
				{
					hasWste = house.ContainersServiced > 0;
				}

				if (hasContact && (hasConstraints || hasAddressDetails || hasWste))
				{
					btnStartStop.SetTitle(TextConstants.Route.FinishRoute, UIControlState.Normal);
					btnStartStop.TouchUpInside -= HandleBtnStartStopRoute;
					btnStartStop.TouchUpInside += (sender, e) =>
					{
						Route.EndTime = DateTime.Now;
						SessionManager.Instance.SaveSession(Session);
						HandleBtnStartStopRoute(sender, e);
					};
					btnCancel.Enabled = false;
				}
				else
				{
					btnStartStop.SetTitle(TextConstants.Route.CurrentJobError, UIControlState.Normal);
					btnStartStop.Enabled = false;
					btnCancel.Enabled = false;
				}

				lblRouteState.Text = StatusStr.FormatInvariant(TextConstants.Route.Started + " - " + Route.StartTime.DateTimeToTimeStr(CultureInfo.InvariantCulture, "hh:mm tt"));
			}
		}

		private void HandleBtnStartStopRoute(object sender, EventArgs e)
		{
			// For type "S" the session is saved before anything else. The view is redrawn at the
			// end on both paths.
			if (Session.Trip.RouteType == "S")
				SessionManager.Instance.SaveSession(Session);

			var currentDate = DateTime.Now;

			//start route
			if (Route.StartTime == null)
			{
				//always save progress prior to start route
				SessionManager.Instance.SaveSession(Session);

				//set start; the session starts it and tells the back office
				Route.StartTime = currentDate;
				Route.EndTime = null;
				// The session is told to start the route only after StartTime is set and EndTime
				// cleared.
				Session.TryStartRoute(Route);

				// RouteJobs is recomputed from the session on each read. The jobs are the
				// session's own objects, so clearing their setup detail changes the session.
				if(RouteJobs != null)
				{
					//remove the progress data for jobs
					for (var i = 0; i < RouteJobs.Count; i++)
					{
						var job = RouteJobs[i];

						//reset
						job.ClearSetupDetail();			
					}
				}


				//save always
				SessionManager.Instance.SaveSession(Session);
			}
			else
			{
				//stop route; the session ends it and tells the back office
				Route.EndTime = currentDate;
				Session.EndRoute(Route, null);

				// For type "H", ending the route reopens the first job for editing by clearing its
				// LeftTime.
				if (Session.Trip.RouteType.Equals("H"))
				{	
					var house = RouteJobs[0];
					house.LeftTime = null;
					house.AllowEdit = true;
				}

				SessionManager.Instance.SaveSession(Session);


				//notify the progress bar way its supposed to be
				if (OnRouteFinished != null)
				{
					OnRouteFinished(this, EventArgs.Empty);
				}
			}

			UpdateView();
		}

		private void HandleCancelRoute(object sender, EventArgs e)
		{
			// Type "H" opens the first route job's detail directly. Other types raise
			// OnGotoPreview, after a "Yes" in a Confirm dialog when the location provider is
			// running.
			if (Session.Trip.RouteType == "H")
			{
				var houseJob = RouteJobs[0];
				AppDelegateCommon.SharedInstance.ShowJobDetail(houseJob);
			}
			else 
			{

				if (Device.LocationProvider != null && !Device.LocationProvider.IsStopped)
				{
					this.Confirm(TextConstants.Label.Warning, TextConstants.Label.GpsAlreadyMove, title =>
					{
						if (title == TextConstants.Label.Yes)
						{
							GotoPreview();
						}
						else
						{
							return;
						}
					});
				}
				else
				{
					GotoPreview();
				}
			}

		}

		private void GotoPreview()
		{
			OnGotoPreview?.Invoke(this, EventArgs.Empty);
		}

		#endregion

		#region Public methods

		public void UpdateView()
		{
		
			// Does nothing until Route, Session and Session.GetRouteOnlyTipSites are all non-null.
			if (Route != null
				&& Session != null
				&& Session.GetRouteOnlyTipSites != null)
			{
				TipSite tipsite;

				// The route's first listed tip site, if it has one, becomes its TipSite before the
				// labels are drawn.
				if ((tipsite = Route.TipSites?.FirstOrDefault()) != null)
				{
					Route.TipSite = tipsite;
				}

				UpdateTotalScreen();

				if (Session.Trip.RouteType == "S")
				{
					lblRouteState.Text = Route.EndTime == null ? TextConstants.Route.SelfServiceDoNotStop : TextConstants.Route.SelfServiceComplete;
					lblUpdate.Text = UnknowStr;
				}
				else if (Session.Trip.RouteType == "H")
				{
					ProcessHouseHoldRoute();
					lblUpdate.Text = UnknowStr;
				}
				else
				{
					ProcessRegularRoute();
					// Shows <UNKNOWN> when no extra service of the route's jobs has a LeftTime
					// today. Otherwise it takes the latest such time, formats it as a 12-hour
					// clock and combines it with TextConstants.Route.Updated.
					lblUpdate.Text = (RouteJobs.Count(j => j.ExtraServices.Any(s => s.LeftTime != null
					     && s.LeftTime.Value.Date == DateTime.Now.Date)) == 0) ?
					 UnknowStr : RouteJobs
					.SelectMany(j => j.ExtraServices)
					.Where(s => s.LeftTime != null && s.LeftTime.Value.Date == DateTime.Now.Date)
					.Select(s => s.LeftTime)
					.Max()
					.DateTimeToTimeStr(CultureInfo.InvariantCulture, "hh:mm tt").FormatInvariant(TextConstants.Route.Updated);
				}

			}
		}
		#endregion

		#region Outlets

		[Outlet]
		private UIButton btnCancel { get; set; }

		[Outlet]
		private UIButton btnStartStop { get; set; }

		[Outlet]
		private UIImageView imgRouteState { get; set; }

		[Outlet]
		private UILabel lblRouteDescription { get; set; }

		[Outlet]
		private UILabel lblRouteNumber { get; set; }

		[Outlet]
		private UILabel lblRouteState { get; set; }

		[Outlet]
		private UILabel lblUpdate { get; set; }
		#endregion Outlets
		#region Manual code

		private void ReleaseDesignerOutlets()
		{

		}

		private static bool IsPhone
		{
			// Decides whether UpdateTotalScreen applies the phone layout changes.
			get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
		}

		#endregion Manual code
	}
}

/*
 * A home-screen card that sums up the session's current route and, when tapped, opens the route
 * detail screen. UpdateView reads the shared session. With no session it shows the scheduled-jobs
 * text. For route type "S" it shows the running route's name or a site count. Otherwise it picks a
 * route, stores it in Route and fills the labels from it. A tap goes through ShowRoutes, which may
 * ask for confirmation first. It then builds a RouteDetailViewController and hands it to the
 * ChangeScreen callback through ChangeDetail.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.DORBENO.Home.Cards
{
    [Register ("CurrentRouteCell")]
    public class CurrentRouteCell : UITableViewCell, IUpdatableView
	{
		#region Fields


		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UILabel _lblNumberOfRoutes;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UILabel _lblRouteDescription;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UILabel _lblRouteNr;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UILabel _lblTitle;
		public static readonly NSString Key = new NSString ("CurrentRouteCell");
		public static readonly UINib Nib;

		#endregion
		public Action<UIViewController> ChangeScreen;

		static CurrentRouteCell ()
		{
			Nib = UINib.FromName ("CurrentRouteCell", NSBundle.MainBundle);
		}

		public CurrentRouteCell ()
		{
		}

		/// <summary>
		/// The card's height: the height of its frame.
		/// </summary>
		public nfloat Height
		{
			get { return Frame.Height; }
			set { Frame = new CoreGraphics.CGRect (Frame.X, Frame.Y, Frame.Width, value); }
		}

		public Session Session { get; set; }

		/// <summary>
		/// The route the card shows; null when it shows no route.
		/// </summary>
		public Route Route { get; private set; }

		public CurrentRouteCell (IntPtr handle) : base (handle)
		{
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

			UITapGestureRecognizer tapRecognizer = new UITapGestureRecognizer();

			CurrentRouteCell card = this;

			// The tap reads the shared session at the moment of the tap, not this card's Session
			// property.
			tapRecognizer.AddTarget(() => { ShowRoutes(AppDelegateCommon.SharedInstance.Session, card);});
			this.AddGestureRecognizer(tapRecognizer);
		}

	    /// <summary>
	    /// Nothing happens without a session. When a location provider exists and is not stopped,
	    /// navigation waits for a Confirm dialog and runs only on a "Yes" answer. Otherwise it
	    /// navigates at once.
	    /// </summary>
	    private void ShowRoutes(Session session, UIView view)
	    {
			if (session == null)
				return;

			if (Device.LocationProvider != null && !Device.LocationProvider.IsStopped) 
			{
				this.Confirm (TextConstants.Label.Warning, TextConstants.Label.GpsAlreadyMove , title =>
					{
						if (title == TextConstants.Label.Yes)
						{
							// Route type "N" opens the first route, or null when the session has
							// none. Any other type opens the detail with no route selected.
							if(session.Trip.RouteType == "N")
								ShowRouteDetail(session, session.Routes.FirstOrDefault());
							else
								ShowRouteDetail(session, null);
						}
						else
						{
							return;
						}
					});
			}
			else
			{
				if(session.Trip.RouteType == "N")
					ShowRouteDetail(session, session.Routes.FirstOrDefault());
				else
					ShowRouteDetail(session, null);

			}

	    }

		private void ShowRouteDetail(Session session, Route route)
		{
			// Session is passed to the constructor and also set through the property before the
			// controller is handed on.
			var controller = new RouteDetail.RouteDetailViewController (session);

			controller.Session = session;
			controller.SelectedRoute = route;

			ChangeDetail(controller);
		}

        public void UpdateView()
        {
			// SharedInstance may itself be null here, which is treated the same as having no
			// session.
			var session = AppDelegateCommon.SharedInstance != null ? AppDelegateCommon.SharedInstance.Session : null;

			if (session == null)
			{
				UpdateForScheduledJobs();
				return;
			}

			// For type "S" the number and description labels are cleared, and Route is left
			// unchanged.
			if (session.Trip.RouteType == "S")
			{
				_lblRouteNr.Text = string.Empty;
				_lblRouteDescription.Text = string.Empty;
				// The title shows the running route's DisplayName, or else a count. For example,
				// three routes with none running gives "3 sites".
				_lblTitle.Text =  session.Routes.FirstOrDefault(r => r.StartTime.HasValue && !r.EndTime.HasValue)
						?.DisplayName ?? session.Routes.Count + " sites";
				return;
			}

			// A running route (started, not ended) wins, else the first route. For example, A
			// ended and B running gives B, while all routes unstarted gives A. An empty list gives
			// null and the scheduled-jobs text.
			var route = session.Routes.FirstOrDefault (r => r.StartTime.HasValue && !r.EndTime.HasValue)
			                   ?? session.Routes.FirstOrDefault ();
			Route = route;

	        if(route != null)
				 UpdateForRoute(route);
			else
				UpdateForScheduledJobs(); 
        }

		private void UpdateForRoute(Route route)
		{
			// The title reflects the route state: no start time gives "Route Not Started", a start
			// without an end gives "Route Not Finished", and both set gives "No Route".
			if(!route.StartTime.HasValue)
			{
				_lblTitle.Text = "Route Not Started";
			}
			else if(!route.EndTime.HasValue)
			{
				_lblTitle.Text = "Route Not Finished";
			}
			else
			{
				_lblTitle.Text = "No Route";
			}

			if(route.DisplayName != null && route.DisplayName.Length > 0)
			{
				// Split at most once, on the first hyphen. "12 - North loop" gives number "12" and
				// description "North loop". A name with no hyphen, or with nothing before it such
				// as " - North", leaves the number blank and shows the whole name.
				string[] parts = route.DisplayName.Split (new[] { '-' }, 2);

				if(parts.Length == 1 || parts[0].Trim().Length == 0)
				{
					_lblRouteNr.Text = string.Empty;
					_lblRouteDescription.Text = route.DisplayName;
				}
				else
				{
					_lblRouteNr.Text = parts[0].Trim();
					_lblRouteDescription.Text = parts[1].Trim();
				}
			}
			else
			{
				_lblRouteNr.Text = string.Empty;
				// With no display name, the tip site's name is shown, or blank without a tip site.
				_lblRouteDescription.Text = route.TipSite != null ? route.TipSite.Name : string.Empty;
			}
			_lblNumberOfRoutes.Text = string.Empty;
		}

		private void UpdateForScheduledJobs()
		{
			_lblTitle.Text = "No Route";
			_lblRouteNr.Text = string.Empty;
			_lblRouteDescription.Text = "Scheduled Jobs";
			_lblNumberOfRoutes.Text = string.Empty;
		}

		private void ChangeDetail(UIViewController controller)
		{
			// A controller implementing IBaseController gets an UnauthorizedAccess handler that
			// sets Cancel before it is handed on. Without a ChangeScreen callback nothing is
			// shown.
			if (controller is IBaseController)
			{
				((IBaseController)controller).UnauthorizedAccess += (sender, e) => e.Cancel = true;
			}

			if (ChangeScreen != null)
			{
				ChangeScreen(controller);
			}
		}

		#region Outlets

		[Outlet]
		private UILabel lblNumberOfRoutes
		{
			get { return _lblNumberOfRoutes; }
			set { _lblNumberOfRoutes = value; }
		}

		[Outlet]
		private UILabel lblRouteDescription
		{
			get { return _lblRouteDescription; }
			set { _lblRouteDescription = value; }
		}

		[Outlet]
		private UILabel lblRouteNr
		{
			get { return _lblRouteNr; }
			set { _lblRouteNr = value; }
		}

		[Outlet]
		private UILabel lblTitle
		{
			get { return _lblTitle; }
			set { _lblTitle = value; }
		}

		#endregion Outlets

		#region Manual code


		private void ReleaseDesignerOutlets ()
		{

		}
		#endregion Manual code
    }
}

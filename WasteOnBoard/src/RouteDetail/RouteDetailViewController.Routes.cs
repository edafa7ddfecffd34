using System;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.RouteDetail
{
	public partial class RouteDetailViewController
	{
		private RouteDetailHeader _headwayHeader;
		private readonly ProgressCell _progressBar = new ProgressCell();
		private InstructionSendCheckInCell _checkInItem;

		/// <summary>
		/// Which jobs the job section lists.
		/// </summary>
		public ControllerView CurrentView { get; set; }

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();
			_headwayHeader = new RouteDetailHeader(IntPtr.Zero) { Session = Session, Route = SelectedRoute };
			CreateButtons();
		}

		private void ShowNextRoute(Session session, Route route)
		{
			ShowRoute(session, route, 1);
		}

		private void ShowPrevRoute(Session session, Route route)
		{
			ShowRoute(session, route, -1);
		}

		/// <summary>
		/// Shows the route that far from the given one in the session's routes, if there is one.
		/// </summary>
		private void ShowRoute(Session session, Route route, int step)
		{
			var next = session.Routes.ElementAtOrDefault(session.Routes.FindIndex(x => x.RouteUniqueId == route.RouteUniqueId) + step);
			if (next == null)
				return;
			SelectedRoute = next;
			_headwayHeader.Route = next;
			UpdateView();
		}

		/// <summary>
		/// Takes the session's own copy of the shown route, as the last update published it.
		/// </summary>
		private void HasPublished(Session session)
		{
			var published = session?.Routes?.FirstOrDefault(r => SelectedRoute != null && r.RouteUniqueId == SelectedRoute.RouteUniqueId);
			if (published != null)
				SelectedRoute = published;
		}

		/// <summary>
		/// Sets the progress card to the share of the route's jobs that are done.
		/// </summary>
		private void HasChecked(Session session)
		{
			if (session == null || SelectedRoute == null || SelectedRoute.Jobs.Count == 0)
				return;
			var done = SelectedRoute.Jobs.Count(j => j.Extra != null && j.Extra.ActualEndTime != default(DateTime));
			_progressBar.SetProgress(100f * done / SelectedRoute.Jobs.Count);
		}
	}
}

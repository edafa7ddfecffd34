using System;
using System.Linq;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.VIRForm;
using WasteOnBoard.DORBENO.Team;
using WasteOnBoard.UIViewControllers;

namespace WasteOnBoard.DORBENO.Home
{
	/// <summary>
	/// The team of the current session, shown in the home screen's popover.
	/// </summary>
	public class TeamInfoPopUp : TeamController
	{
		public TeamInfoPopUp () : base (AppDelegateCommon.SharedInstance.Session.DriversTeam)
		{
		}

		public Session Session { get; set; }

		/// <summary>The screen that opened the popover.</summary>
		public UIViewController Controller { get; set; }
	}

	/// <summary>
	/// The waste disposal of the route: the disposal detail of the current session.
	/// </summary>
	public class DispositionController : WasteDisposalDetail.WasteDisposalDetailViewController
	{
		public DispositionController (Route route)
		{
			Route = route;
			Load (new Dalvaria.WasteOnBoard.Model.WasteDisposal.WasteDisposalInformation (AppDelegateCommon.SharedInstance.Session));
		}

		public Route Route { get; private set; }
	}

	/// <summary>
	/// The odometer entry of the vehicle inspection; once it is done the next page is opened.
	/// </summary>
	public class VirOdometerController : MyBaseControllerViewController<int>
	{
		const int OdometerEntry = 1;

		public VirOdometerController (Action<int> onCompleted) : this (OdometerEntry, onCompleted)
		{
		}

		protected VirOdometerController (int controllerType, Action<int> onCompleted) : base (controllerType, onCompleted)
		{
		}

		public Action<int> OnCompleted_NavigateToNextPage;

		public override void Complete ()
		{
			base.Complete ();
			if (OnCompleted_NavigateToNextPage != null)
				OnCompleted_NavigateToNextPage (Value);
		}

		public void ShowOnController (UIViewController host)
		{
			host.PresentViewController (new UINavigationController (this), true, null);
		}
	}

	/// <summary>The start odometer entry, filled with the reading given.</summary>
	public class VirStartOdometerController : VirOdometerController
	{
		const int StartOdometerEntry = 2;

		public VirStartOdometerController (Action<int> onCompleted, int odometer) : base (StartOdometerEntry, onCompleted)
		{
			Value = odometer;
		}
	}

	/// <summary>The inspection report (e.g. "VIR/TPR"); it is closed with the odometer reading it was filled with.</summary>
	public class ReportController : MyBaseControllerViewController<int>
	{
		const int ReportEntry = 3;

		public ReportController (string reportName, Session session, Action<int> onCompleted) : base (ReportEntry, onCompleted)
		{
			Title = reportName;
			Value = session.CurrentOdoMeter;
		}
	}

	/// <summary>
	/// Shows the session's inspection items and the odometer reading; Done finishes, Back goes back.
	/// </summary>
	public class VisibleInspectionController : UICardsDetailViewController
	{
		readonly Session _session;
		readonly int _odometer;

		/// <summary>
		/// The base loads the view while it is made, so the cards come here, once the session and the
		/// odometer are known.
		/// </summary>
		public VisibleInspectionController (Session session, int odometer) : base (DefaultCardSpace, "VisibleInspection")
		{
			_session = session;
			_odometer = odometer;
			AddCard (new UILabel { Text = "Odometer: " + _odometer });
			if (_session.VirReport != null)
				foreach (var vir in _session.VirReport.Where (v => v is DamageItem ? v.IsValid () : (v as VirItem)?.Problem == Problem.Broken))
					AddCard (new UILabel { Text = vir is DamageItem ? ((DamageItem)vir).Type + ": " + vir.Answer : vir.Answer });
			NavigationItem.LeftBarButtonItem = new UIBarButtonItem ("Back", UIBarButtonItemStyle.Plain, (sender, e) => BackButtonPressed ());
			NavigationItem.RightBarButtonItem = new UIBarButtonItem (UIBarButtonSystemItem.Done, (sender, e) => Finished ());
		}

		/// <summary>
		/// The storyboard's vehicle inspection (MainStoryboard, VehicleInspectionView): the app's session at
		/// its odometer; Done and Back go back.
		/// </summary>
		public VisibleInspectionController () : this (AppDelegateCommon.SharedInstance.Session, AppDelegateCommon.SharedInstance.Session.CurrentOdoMeter)
		{
			Finished = BackButtonPressed = () => NavigationController.PopViewController (true);
		}

		public Action Finished;
		public Action BackButtonPressed;
	}
}

using System;
using System.Collections.Generic;

using UIKit;

using WasteOnBoard.JobDetail;
using WasteOnBoard.JobOperationList;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.CustomChecklist;

using CoreGraphics;
using Foundation;

namespace WasteOnBoard
{
	[Register ("LoginChecklistController")]
	public partial class LoginChecklistController : UIViewController
	{
		#region Private Variables

		readonly bool _customView;
		readonly CustomerTableViewSource _tableViewSource;

		#endregion

		#region Constructors

		public LoginChecklistController (bool customView)
		{
			_customView = customView;
			// The table source reports check changes and reads step values through these
			// controller callbacks. It is built once per controller with the same customView flag.
			_tableViewSource = new CustomerTableViewSource (this, customView) {
				CheckStatusChanged = StatusCheckChanged,
				GetStepValue = GetStepValue
			};
		}

		#endregion

		/// <summary>
		/// True on phones; iPad and other idioms give false.
		/// </summary>
		static bool UserInterfaceIdiomIsPhone {
			get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
		}

		#region Override Methods

		/// <summary>
		/// The checklist's groups in the table, the odometer field (with the reading known so far)
		/// and the Done and Cancel buttons.
		/// </summary>
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			labTitle.Text = IsLoggingOff ? "End of run" : "Start of run";
			labOdometerTitle.Text = "Odometer";
			txtOdometer.KeyboardType = UIKeyboardType.NumberPad;
			txtOdometer.Text = Odometer > 0 ? Odometer.ToString () : null;
			labMaintChecked.Hidden = segMaintChecked.Hidden = !ShowMaintenanceCheckPerformed;
			btnCancel.Enabled = ShowCancelButton;
			btnCancel.Clicked += HandleClickedBtnCancel;
			btnDone.Clicked += HandleClickedBtnDone;
			_tableViewSource.CheckItemGroups = CheckItemGroups;
			tableView.Source = _tableViewSource;
			StatusCheckChanged (null);
			AddVehicleInspection ();
		}

		/// <summary>
		/// Done is enabled once every item of every group is checked.
		/// </summary>
		void StatusCheckChanged (Dalvaria.WasteOnBoard.Model.Checklist.CheckItem item)
		{
			if (btnDone != null)
				btnDone.Enabled = CheckItemGroups == null || CheckItemGroups.TrueForAll (g => g.UncheckedCount == 0);
		}

		string GetStepValue (Dalvaria.WasteOnBoard.Model.Checklist.CheckItem item)
		{
			var numeric = item as Dalvaria.WasteOnBoard.Model.Checklist.NumericCheckItem;
			return numeric != null ? numeric.Value : item.IsChecked.ToString ();
		}

		/// <summary>
		/// The end odometer typed: a number no lower than the run's start odometer ends the checklist.
		/// </summary>
		void AddEndOdoMeter (string input)
		{
			int mileage;
			if (!int.TryParse (input, out mileage))
				CheckEndOdoMeter ("Enter the odometer reading.", -1);
			else
				CheckEndOdoMeter (string.Format ("The odometer reading should be at least {0}.", Session.StartOdometer), mileage);
		}

		void CheckEndOdoMeter (string msg, int mileage)
		{
			if (mileage < 0 || mileage < Session.StartOdometer) {
				new UIAlertView (null, msg, null, "OK", null).Show ();
				return;
			}
			Odometer = mileage;
			NavigationController?.PopViewController (true);
			Done?.Invoke (this, EventArgs.Empty);
		}

		public override void ViewDidAppear (bool animated)
		{
			base.ViewDidAppear (animated);
			txtOdometer.BecomeFirstResponder ();
		}

		public override void ViewDidDisappear (bool animated)
		{
			base.ViewDidDisappear (animated);
			txtOdometer.ResignFirstResponder ();
		}

		#endregion

		#region Public Methods and Operators

		public bool ShowCancelButton { get; set; }

		public bool ShowMaintenanceCheckPerformed { get; set; }

		public bool UnfinishedJobs { get; set; }

		public bool IsLoggingOff { get; set; }

		/// <summary>
		/// Odometer reading entered on the checklist.
		/// </summary>
		public int Odometer { get; set; }

		/// <summary>
		/// A checklist that is done or cancelled leaves the screen; its listeners go on from there.
		/// </summary>
		void HandleClickedBtnCancel (object sender, EventArgs e)
		{
			NavigationController?.PopViewController (true);
			Cancelled?.Invoke (this, EventArgs.Empty);
		}

		/// <summary>
		/// At log off the end odometer is checked; at the start the reading typed is the run's.
		/// </summary>
		void HandleClickedBtnDone (object sender, EventArgs e)
		{
			if (IsLoggingOff) {
				AddEndOdoMeter (txtOdometer.Text);
				return;
			}
			int odometer;
			if (int.TryParse (txtOdometer.Text, out odometer))
				Odometer = odometer;
			// The run's questionnaire, when the back office gave one, is answered before the run goes on.
			if (WasteOnBoard.Helper.ReportService.AllowQuestinnaire && !CaptureQuestionResponsesOnChecklist) {
				WasteOnBoard.Helper.QuestionnaireService.CheckIfQuestionnaireExistsAndProceed (CheckItemGroups, true, null, null,
					question => PresentViewController (new UINavigationController (question), true, null), FinishStart);
				return;
			}
			FinishStart ();
		}

		void FinishStart ()
		{
			if (PresentedViewController != null)
				DismissViewController (false, null);
			NavigationController?.PopViewController (true);
			Done?.Invoke (this, EventArgs.Empty);
		}

		public event EventHandler Done;

		public event EventHandler Cancelled;

		public List<Dalvaria.WasteOnBoard.Model.Checklist.CheckItemGroup> CheckItemGroups { get; set; }

		public Session Session { get; set; }

		#endregion
	}
}

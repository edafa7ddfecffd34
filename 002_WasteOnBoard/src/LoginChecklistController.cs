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

		public override void ViewDidLoad ()
		{		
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

		void AddEndOdoMeter (string input)
		{

		}

		void CheckEndOdoMeter (string msg, int mileage)
		{
			
		}

		public override void ViewDidAppear (bool animated)
		{
			
		}

		public override void ViewDidDisappear (bool animated)
		{
			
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

		void HandleClickedBtnCancel (object sender, EventArgs e)
		{
			
		}

		void HandleClickedBtnDone (object sender, EventArgs e)
		{
			
		}

		public event EventHandler Done;

		public event EventHandler Cancelled;

		public List<Dalvaria.WasteOnBoard.Model.Checklist.CheckItemGroup> CheckItemGroups { get; set; }

		public Session Session { get; set; }

		#endregion
	}
}

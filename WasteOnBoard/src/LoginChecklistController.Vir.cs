using System;
using System.Collections.Generic;
using System.Linq;
using Dalvaria.WasteOnBoard.Model.VIRForm;
using UIKit;
using WasteOnBoard.DORBENO.VIR;
using WasteOnBoard.Helper;

namespace WasteOnBoard
{
	public partial class LoginChecklistController
	{
		/// <summary>
		/// The checklist of the vehicle inspection, shown in the inspection's popup.
		/// </summary>
		public LoginChecklistController () : this (false)
		{
		}

		/// <summary>
		/// The popup the inspection shows this checklist in.
		/// </summary>
		public Popup Popup { get; set; }

		/// <summary>
		/// Hour meter reading of the run's previous use.
		/// </summary>
		public int PreviouslyUsedHours { get; set; }

		/// <summary>
		/// True when the answers are taken on the checklist itself (its custom view with step values).
		/// </summary>
		public bool CaptureQuestionResponsesOnChecklist {
			get { return _customView; }
		}

		UIBarButtonItem m_btnVehicleInspection;

		/// <summary>
		/// At the start of a run (and at its end when the configuration's inspection process says so)
		/// the vehicle is inspected from the checklist: its checks, the damage seen and its photos; the
		/// defects found go to the back office.
		/// </summary>
		void AddVehicleInspection ()
		{
			var process = Dalvaria.WasteOnBoard.Model.Device.Configuration.VIRProcess;
			var atEnd = process == Dalvaria.WasteOnBoard.Model.Config.VIRProcess.BasicStartAndEnd || process == Dalvaria.WasteOnBoard.Model.Config.VIRProcess.EnhancedStartAndEnd;
			if (Session == null || IsLoggingOff && !atEnd)
				return;
			m_btnVehicleInspection = new UIBarButtonItem ("Vehicle inspection", UIBarButtonItemStyle.Plain, (s, e) => ShowVehicleInspection ());
			NavigationItem.RightBarButtonItem = m_btnVehicleInspection;
		}

		/// <summary>
		/// The inspection form: the session's report so far, else a check of each VIR type, the
		/// vehicle's and the trailer's damage and the photos.
		/// </summary>
		void ShowVehicleInspection ()
		{
			var items = Session.VirReport != null ? Session.VirReport.ToList () : Enum.GetValues (typeof (VirType)).Cast<VirType> ().Select (t => (BaseVir)new VirItem (t))
				.Concat (new BaseVir[] { new DamageItem (DamageType.Vehicle), new DamageItem (DamageType.Trailer), new CameraVir () }).ToList ();
			NavigationController.PushViewController (new VIRViewController (new VirCollection (items), Session), true);
		}
	}
}

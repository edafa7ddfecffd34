using System;

namespace WasteOnBoard
{
	public partial class LoginChecklistController
	{
		/// <summary>
		/// The end-of-run checklist for the current session: Done hands the odometer to onValid,
		/// Cancel to onCancelled.
		/// </summary>
		public LoginChecklistController (Action<int> onCancelled, Action<int> onValid) : this (false)
		{
			IsLoggingOff = true;
			Session = AppDelegateCommon.SharedInstance.Session;
			Odometer = Session.CurrentOdoMeter;
			CheckItemGroups = Session.EndRunChecklist;
			Done += (sender, e) => onValid (Odometer);
			Cancelled += (sender, e) => onCancelled (Odometer);
		}
	}
}

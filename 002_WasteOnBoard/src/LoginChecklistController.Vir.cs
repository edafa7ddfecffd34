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
	}
}

using System;
using UIKit;

namespace WasteOnBoard.DORBENO.Team
{
	// What TeamController asks of its cards: its model-handler and close callbacks, and a refresh
	// from the card's driver.
	public partial class DriverCard
	{
		public Action RemoveEventHandlerFromCard { get; set; }

		public Action CloseTeamController { get; set; }

		public void ClearView ()
		{
			if (lblDriverNumber != null) lblDriverNumber.Text = string.Empty;
			if (lblQuestion != null) lblQuestion.Text = string.Empty;
		}

		public void UpdateView ()
		{
			if (lblDriverNumber != null) lblDriverNumber.Text = _driver != null ? _driver.Number.ToString () : string.Empty;
			if (lblQuestion != null) lblQuestion.Text = _driver != null ? _driver.Name : _label;
		}
	}

	public partial class CoDriverCard
	{
		public Action RemoveEventHandlerFromCard { get; set; }

		public Action CloseTeamController { get; set; }

		public void ClearView ()
		{
			if (txtCoDriverNumber != null) txtCoDriverNumber.Text = string.Empty;
			if (lblQuestion != null) lblQuestion.Text = string.Empty;
		}

		/// <summary>The card's label is the home base the co-drivers are picked from.</summary>
		public void UpdateAvailableCoDrivers (string homebaseName)
		{
			_label = homebaseName;
		}

		public void UpdateView ()
		{
			if (txtCoDriverNumber != null) txtCoDriverNumber.Text = _driver != null && _driver.IsValid ? _driver.Number.ToString () : string.Empty;
			if (lblQuestion != null) lblQuestion.Text = _driver != null && _driver.IsValid ? _driver.Name : _label;
		}
	}
}

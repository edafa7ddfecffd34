using System;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.DORBENO.VIR
{
	/// <summary>
	/// The log-off card for the session's vehicle inspection: it tells whether the inspection has
	/// gone to the back office, and its button asks for it while it has not.
	/// </summary>
	public class UIUploaderCardCell : UITableViewCell
	{
		private readonly Session _session;
		private readonly UILabel _lblState = new UILabel { Lines = 0 };
		private readonly UIButton _btnUpload = new UIButton(UIButtonType.System);

		public event EventHandler Upload;

		public UIUploaderCardCell(Session session)
		{
			_session = session;
			_btnUpload.SetTitle(TextConstants.GetText("Upload"), UIControlState.Normal);
			_btnUpload.TouchUpInside += (sender, e) => Upload?.Invoke(this, EventArgs.Empty);
			ContentView.AddSubview(_lblState);
			ContentView.AddSubview(_btnUpload);
		}

		public void UpdateView()
		{
			var sent = _session.VirReport != null && _session.VirReport.SendendToBackend;
			_lblState.Text = TextConstants.GetText(sent ? "The vehicle inspection has been sent" : "The vehicle inspection has not been sent");
			_btnUpload.Enabled = !sent;
		}
	}
}

/*
 * Table cell that shows a transport document as a card, loaded from its nib under a reuse key.
 * ShowDocument opens the document through JobProcessHelper, anchored at the tapped button.
 * ActivatedDocument flips the activation button and reports the new state to the session, unless
 * the selected job is being worked. OnActivated is raised after each toggle outside that case. The
 * card reports the cell's content view and a fixed size.
 */
using System;
using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.EBA;
using WasteOnBoard.Helper;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.JobDetail.Transport
{
	[Register("EbaCell")]
	public class EbaCell : UITableViewCell, ICardItem
    {
		/// <summary>
		/// Raised after each toggle attempt outside the processing case, even when the report to
		/// the session threw.
		/// </summary>
		public Action OnActivated;

		private EbaInfo _info;

		private Job Job
		{
			set
			{
			}
		}

		/// <summary>
		/// Reuse key of this cell, used with the nib below.
		/// </summary>
		public static readonly NSString Key = new NSString("ebaCell");
        public static readonly UINib Nib = UINib.FromName("EbaCell", NSBundle.MainBundle);

		public EbaCell(IntPtr handle) : base(handle)
		{

		}

		private EbaInfo Info
		{
			set
			{
				// A document number missing on a newly set info is looked up in the session by the
				// info's WFN number. It stays null when the session or the match is missing.
				if (value != _info && value.DocumentNr == null)
					value.DocumentNr = AppDelegateCommon.SharedInstance.Session?.GetEbaInfoByWfn(value.WfnNr)?.DocumentNr;
				_info = value;
			}
		}

		private void ShowDocument(object sender, EventArgs e)
		{
			// This call gives no session, so on a phone nothing is pushed. sender must be the
			// button, or the cast throws.
			JobProcessHelper.ShowTransportDocument(_info, (UIButton) sender);
        }

		private void ActivatedDocument(object sender, EventArgs e)
		{ 

			// While the selected job is being worked, the button is forced to selected and no
			// change is reported.
			if (AppDelegateCommon.SharedInstance.Session.SelectedJob?.JobStatus == JobStatus.Processing)
			{
				btnActivated.Selected = true;
			}
            else 
			{
				try
				{
					var protocol = AppDelegateCommon.SharedInstance.Session;

					// Deactivated takes the button's state from before the flip. A selected
					// (active) button stores Deactivated true and is then deselected.
					_info.Deactivated = btnActivated.Selected;
                    
					btnActivated.Selected = !btnActivated.Selected;

					if(_info.Deactivated != null)
						protocol.ActivatedEba(!_info.Deactivated, _info.DocumentNr, _info.RouteId, _info.WfnNr);
				}
				catch(Exception ex)
				{
					// Failures go only to the debug output; OnActivated still runs below.
					System.Diagnostics.Debug.WriteLine("ActivatedDocument: Cannot activate transport document: " + ex);
				}

				if (OnActivated != null)
					OnActivated();

			}

		}	

		/// <summary>
		/// Keeps the card's origin and sets it to 184 by 84 points.
		/// </summary>
		public void UpdateView()
		{
			CardView.Frame = new CGRect(CardView.Frame.X, CardView.Frame.Y,
					  184f, 84);
		}

		public event EventHandler CardItemUpdated;

		public UIView CardView
		{
			get
			{
				// The card is the cell's content view, not the cell itself.
				return this.ContentView;
			}
		}

		[Outlet]
		UIButton btnActivated { get; set; }

		[Outlet]
		UIButton btnShowDocument { get; set; }

		[Outlet]
		UILabel lblAccompanying { get; set; }

		[Outlet]
		UILabel lblWfn { get; set; }

		/// <summary>
		/// Disposes each outlet that is set and clears its reference.
		/// </summary>
		void ReleaseDesignerOutlets()
		{
			if (btnActivated != null) {
				btnActivated.Dispose();
				btnActivated = null;
			}

			if (btnShowDocument != null) {
				btnShowDocument.Dispose();
				btnShowDocument = null;
			}

			if (lblAccompanying != null) {
				lblAccompanying.Dispose();
				lblAccompanying = null;
			}

			if (lblWfn != null) {
				lblWfn.Dispose();
				lblWfn = null;
			}
		}

	}
}

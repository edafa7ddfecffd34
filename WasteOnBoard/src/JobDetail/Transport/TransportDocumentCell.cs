/*
 * A card cell that offers a transport document: UpdateView wires its button and fixes the card
 * size, and a tap opens the document through JobProcessHelper with the button as the popover
 * anchor.
 */
using System;
using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.EBA;
using WasteOnBoard.Helper;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.JobDetail.Transport
{
	[Register("TransportDocumentCell")]
	public class TransportDocumentCell : UITableViewCell, ICardItem
    {
		public static readonly NSString Key = new NSString("transportDocumentCell");
        public static readonly UINib Nib = UINib.FromName("TransportDocumentCell", NSBundle.MainBundle);
        private EbaInfo _info;

		public TransportDocumentCell(IntPtr handle) : base(handle)
		{
            
		}

		private void OnShowDocument(object sender, EventArgs e)
		{
			JobProcessHelper.ShowTransportDocument(_info, btnShowDocument);
		}

		public void UpdateView()
		{
			// Detached first, so repeated UpdateView calls still open the document once per tap.
			btnShowDocument.TouchUpInside -= OnShowDocument;
			btnShowDocument.TouchUpInside += OnShowDocument;
			// Only the size changes to 184 by 84; the card keeps its x and y position.
			CardView.Frame = new CGRect(CardView.Frame.X, CardView.Frame.Y,
                                      184f, 84);
		}

		public event EventHandler CardItemUpdated;

		/// <summary>
		/// The card is the cell's content view, so the card view sizes and places that view.
		/// </summary>
		public UIView CardView
		{
			get
			{
				return this.ContentView;
			}
		}

		[Outlet]
		UIButton btnShowDocument { get; set; }

		[Outlet]
		UILabel lblDescription { get; set; }

		/// <summary>
		/// Each outlet is nulled after disposal, so a repeated call skips outlets already released.
		/// </summary>
		void ReleaseDesignerOutlets()
		{
			if (btnShowDocument != null) {
				btnShowDocument.Dispose();
				btnShowDocument = null;
			}

			if (lblDescription != null) {
				lblDescription.Dispose();
				lblDescription = null;
			}
		}
	}
}

/*
 * A card showing a waste disposal's site, first waste flow, weight and weigh ticket number, taken
 * from a WasteDisposalInformation set through WeightInformation. UpdateView must run only after
 * that property is set, since it reads the object without a null check. The CardItemUpdated event
 * keeps no handlers.
 */
using System;
using System.Linq;
using System.Globalization;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.JobDetail
{
	[Register("WeightTicketCell")]
	public class WeightTicketCell : UITableViewCell , ICardItem
	{
		#region Fields
		private WasteDisposalInformation _weightInfo;
		public static readonly NSString Key = new NSString("WeightTicketCell");
		public static readonly UINib Nib;
		#endregion

		static WeightTicketCell()
		{
			Nib = UINib.FromName("WeightTicketCell", NSBundle.MainBundle);
		}

		public WeightTicketCell(IntPtr handle) : base(handle)
		{
		}

		public UIView CardView
		{
			get { return this; }
		}

		public WasteDisposalInformation WeightInformation { set { _weightInfo = value; } }

		public void UpdateView()
		{
			// Without a location, the site and address labels keep their previous text.
			if (_weightInfo.WasteDisposalLocation != null)
			{
				lblSiteName.Text = _weightInfo.WasteDisposalLocation.Name;
				lblFullAddress.Text = _weightInfo.WasteDisposalLocation.Address;
			}

			//show Wfn
			if (_weightInfo.TipRecords != null)
			{
				// The waste flows of a disposal are its weighings, one per waste type.
				var wfnList = _weightInfo.TipRecords;
				// Shows the first record's waste type description, or blank when the list is empty
				// or that record has no WasteTypeUom.
				lblWfnDescription.Text = wfnList.Count > 0 && wfnList.First().WasteTypeUom != null ? wfnList.First().WasteTypeUom.WasteTypeDesc : string.Empty;

				//update Wfn text
				if (wfnList.Count == 0)
				{
					// An empty list gives blank, centred text. More than one record appends "
					// ...", so two records read like "Glass ...".
					lblWfnDescription.TextAlignment = UITextAlignment.Center;
				}
				else
				{
					if (wfnList.Count > 1)
					{
						lblWfnDescription.Text += " ...";
					}
				}
			}

			//show weight
			if (_weightInfo.Weight.HasValue)
			{
				var cultureInfo = new CultureInfo("en-GB");
				// en-GB formatting uses a dot as the decimal separator. For example, 1234.567
				// becomes "1234.57kg".
				lblWeightAndWfn.Text = Math.Round((double)_weightInfo.Weight.Value, 2).ToString(cultureInfo) + "kg";
				lblWeightTime.Text = _weightInfo.WeightCapturedDateTime ?? string.Empty;
			}
			else
			{
				lblWeightAndWfn.Text = TextConstants.GetText(TextConstants.Label.NotApplicable);
				lblWeightTime.Text = string.Empty;
			}

			// A blank or whitespace-only ticket number shows the prompt text instead.
			if (!string.IsNullOrWhiteSpace(_weightInfo.WeighTicketNumber))
			{
				lblTicket.Text = _weightInfo.WeighTicketNumber;
			}
			else
			{
				lblTicket.Text = "Add weight ticket";
			}
			
		}

		public event EventHandler CardItemUpdated
		{
			// The accessors are empty, so subscribing has no effect and the event is never raised.
			add { }
			remove { }
		}

		#region Outlets

		[Outlet]
		private UILabel lblFullAddress { get; set; }

		[Outlet]
		private UILabel lblSiteName { get; set; }

		[Outlet]
		private UILabel lblTicket { get; set; }

		[Outlet]
		private UILabel lblWeightAndWfn { get; set; }

		[Outlet]
		private UILabel lblWeightTime { get; set; }

		[Outlet]
		private UILabel lblWfnDescription { get; set; }
		#endregion Outlets
		#region Manual code

		private void ReleaseDesignerOutlets()
		{

		}
		#endregion Manual code


	}
}

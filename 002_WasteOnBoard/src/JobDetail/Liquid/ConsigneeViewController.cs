using System;

using Foundation;
using UIKit;
using System.Drawing;
using Dalvaria.WasteOnBoard;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;

namespace WasteOnBoard.JobDetail.Liquid
{
	[Register("ConsigneeViewController")]
	public partial class ConsigneeViewController : UIViewController, ISectionCell
	{
		private const string ViewName = "ConsigneeView";
		private UITableViewCell m_tableViewCell;

		/// <summary>The row that shows this section: made on first call, holding the section's view.</summary>
		public UITableViewCell GetCell()
		{
			if (m_tableViewCell == null)
			{
				m_tableViewCell = new UITableViewCell(UITableViewCellStyle.Default, null);
				m_tableViewCell.ContentView.AddSubview(View);
			}
			return m_tableViewCell;
		}

		public nfloat GetCellHeight()
		{
			return View.Frame.Height;
		}

		private static string LogSource = null;
	    public ConsigneeViewController()
		{
			if (LogSource == null)
			{
				// For example, this gives "Liquid.ConsigneeViewController".
				LogSource = "Liquid." + ViewName + "Controller";
			}
		}

		public override void ViewDidLoad()
		{
            base.ViewDidLoad();
		    // The consignee layout is built by ViewUILoader after the base load has run.
		    ViewUILoader.LoadLiquidConsigneeView(this);
		}

		public event EventHandler Updated;

		private void OnUpdated()
		{
			var handler = Updated;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
        
		public void SignOrModify()
		{
			var drawViewCtl = new DrawViewController();
			drawViewCtl.Saved += HandleSaved;
			drawViewCtl.Cancelled += HandleCancelled;
			PresentModalViewController(drawViewCtl, true);
		}

		private void HandleSignatureTouched(object sender, System.EventArgs e)
		{
			SignOrModify();
		}

		private void HandleCancelled(object sender, EventArgs e)
		{
			DismissModalViewController(true);
		}

		/// <summary>
		/// Nothing is written when the canvas has no bitmap, but the editor still closes and
		/// Updated still fires.
		/// </summary>
		private void HandleSaved(object sender, EventArgs e)
		{
		    var view = (DrawViewController) sender;
		    var session = SessionSingleton.Current.Session;

		    //need to get bitmap from view
            if (view.DrawCanvas.Bitmap != null)
            {
                var bitmap = view.DrawCanvas.Bitmap;
                var signatureBytes = bitmap.GetBytes();

                var job = session.Job;
                job.ConsigneeSignature = signatureBytes;

                session.ModifyStatus = ModifyStatus.Modified;

				// After a signature is saved, the button offers to change it instead of to sign.
				btnSignOrModify.SetTitle(TextConstants.GetText("LABEL_JOB_CHANGE_SIGN"), UIControlState.Normal);
            }

		    DismissModalViewController(true);
		    OnUpdated();
		}

		public override void ViewDidUnload()
		{
            base.ViewDidUnload();
		}

		/// <summary>
		/// The consignee details come from the job site; the signature preview is set only when a
		/// signature exists.
		/// </summary>
		public void Update(Session session, Job job)
		{
            if (job.ConsigneeSignature != null)
            {
                signature.Image = job.ConsigneeSignature.ToImage();
            }
            labCompanyName.Text = job.JobSite.AttnTransSiteExitTo ?? string.Empty;
			labAddr.Text = job.JobSite.TransAddress ?? string.Empty;
			labLicenseNum.Text = session.IsAct ? (string.IsNullOrEmpty(job.JobSite.TransLicenceNumber) ? TextConstants.GetText("STRING_NO_EPA_NUMBER") : String.Format(TextConstants.GetText("STRING_EPA_NUMBER"), job.JobSite.TransLicenceNumber)) : job.JobSite.TransLicenceNumber ?? string.Empty;
			labContactNum.Text = job.JobSite.TransPhoneNumber ?? string.Empty;
			// The amount received is filled from the amount collected.
			txtQtyReceived.Text = job.Treatment.AmountCollected.ToString();
			txtTreatmentReceived.Text = job.Treatment.Stockout.TreatmentReceived ?? string.Empty;
			// The received date is always today in the device's short date format, not a stored
			// value.
			txtDateReceived.Text = DateTime.Now.ToString("d");
			txtRepresentativeName.Text = job.JobSite.FacilityContactName ?? string.Empty;

			if (job.ConsigneeSignature != null)
			{
			    btnSignOrModify.SetTitle(TextConstants.GetText("LABEL_JOB_CHANGE_SIGN"), UIControlState.Normal);
			}
			else 
			{
			    btnSignOrModify.SetTitle(TextConstants.GetText("LABEL_JOB_SIGN"), UIControlState.Normal);
			}

            UpdateView();
		}

		private void UpdateView()
		{
		}

		[Outlet]
		private UILabel labCompanyName { get; set; }

		[Outlet]
		private UILabel labAddr { get; set; }

		[Outlet]
		private UILabel labLicenseNum { get; set; }

		[Outlet]
		private UILabel labContactNum { get; set; }

		[Outlet]
		private UITextField txtQtyReceived { get; set; }

		[Outlet]
		private UITextField txtTreatmentReceived { get; set; }

		[Outlet]
		private UITextField txtDateReceived { get; set; }

		[Outlet]
		private UITextField txtRepresentativeName { get; set; }

		[Outlet]
		private DrawingView signature { get; set; }

		[Outlet]
		private UIButton btnSignOrModify { get; set; }

		[Outlet]
		private UILabel labSignOrModify { get; set; }

		void ReleaseDesignerOutlets()
		{
			DisposeOutlets(labCompanyName, labAddr, labLicenseNum, labContactNum, txtQtyReceived, txtTreatmentReceived, txtDateReceived, txtRepresentativeName, signature, btnSignOrModify, labSignOrModify);
		}
	}
}

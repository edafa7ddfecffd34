/*
 * One section of the liquid job detail, shown as a table row, that displays the selected liquid
 * job's consignee and its signature. Update copies the job's consignee fields into the nib-loaded
 * labels and text fields, then titles the sign button by whether a signature exists. SignOrModify
 * presents a SignatureViewController modally. On save, a drawn signature is written to the
 * session's selected job and saved, and Updated is raised so listeners can refresh; cancel only
 * dismisses.
 */
using System;

using Foundation;
using UIKit;
using System.Drawing;
using Dalvaria.WasteOnBoard;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Liquid;
using Dalvaria.WasteOnBoard.UILib;
using static WasteOnBoard.JobDetail.Liquid.LiquidOutlets;

namespace WasteOnBoard.JobDetail.Liquid
{
	[Register("ConsigneeViewController")]
	public partial class ConsigneeViewController : UIViewController, ISectionCell
	{
		private const string ViewName = "ConsigneeView";
		/// <summary>
		/// Passed by ref so SectionCell.Get can fill it and hand back the same row on later calls.
		/// </summary>
		private UITableViewCell m_tableViewCell;

		/// <summary>The row that shows this section: made on first call, holding the section's view.</summary>
		public UITableViewCell GetCell()
		{
			return SectionCell.Get(this, ref m_tableViewCell);
		}

		public nfloat GetCellHeight()
		{
			// The row is as tall as the section's view frame, so the nib's layout decides the row
			// height.
			return View.Frame.Height;
		}

		/// <summary>
		/// Shared by all instances and set once by the first constructor: "Liquid." +
		/// "ConsigneeView" + "Controller" gives "Liquid.ConsigneeViewController".
		/// </summary>
		private static string LogSource = null;
	    public ConsigneeViewController()
		{
			if (LogSource == null)
			{
				LogSource = "Liquid." + ViewName + "Controller";
			}
		}

		public override void ViewDidLoad()
		{
            base.ViewDidLoad();
		    // The consignee layout is loaded from its nib after the base load has run.
		    NSBundle.MainBundle.LoadNib(ViewName, this, null);
		}

		public event EventHandler Updated;

		private void OnUpdated()
		{
			// Copying the handler first means a subscriber removed between the check and the call
			// cannot leave it null.
			var handler = Updated;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
        
		public void SignOrModify()
		{
			// A new signature controller is made on each call, and this controller's handlers are
			// attached before it is presented.
			var drawViewCtl = new SignatureViewController();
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

		private void HandleSaved(object sender, EventArgs e)
		{
		    // The sender must be the SignatureViewController that raised Saved; any other sender
		    // fails the cast.
		    var view = (SignatureViewController) sender;
		    var session = AppDelegateCommon.SharedInstance.Session;

		    //need to get bitmap from view
            if (view.DrawCanvas.Signature != null)
            {
                var signatureBytes = view.DrawCanvas.Signature;

                // The session's selected job is cast to LiquidJob, so this section works only
                // while a liquid job is selected.
                var job = (LiquidJob)session.SelectedJob;
                job.ConsigneeSignature = signatureBytes;

                session.SaveModifiedJob(job);

				btnSignOrModify.SetTitle(TextConstants.GetText("LABEL_JOB_CHANGE_SIGN"), UIControlState.Normal);
            }

		    // The modal is dismissed and Updated is raised whether or not a signature was drawn.
		    DismissModalViewController(true);
		    OnUpdated();
		}

		public override void ViewDidUnload()
		{
            base.ViewDidUnload();
		}

		public void Update(Session session, Job job)
		{
			// A job that is not a LiquidJob makes this cast throw.
			var liquidJob = (LiquidJob)job;
            // A null signature leaves the drawing view as it was instead of setting it.
            if (liquidJob.ConsigneeSignature != null)
            {
                signature.Signature = liquidJob.ConsigneeSignature;
            }
            labCompanyName.Text = liquidJob.ConsigneeName ?? string.Empty;
			labAddr.Text = liquidJob.ConsigneeAddress ?? string.Empty;
			// With IsAct, the licence is shown through the EPA texts: no number gives the no-EPA
			// text, and a number is formatted into the EPA text. Otherwise the raw number is
			// shown, or empty.
			labLicenseNum.Text = session.IsAct ? (string.IsNullOrEmpty(liquidJob.ConsigneeLicenseNum) ? TextConstants.GetText("STRING_NO_EPA_NUMBER") : String.Format(TextConstants.GetText("STRING_EPA_NUMBER"), liquidJob.ConsigneeLicenseNum)) : liquidJob.ConsigneeLicenseNum ?? string.Empty;
			labContactNum.Text = liquidJob.ConsigneeContactNum ?? string.Empty;
			// The amount received is filled from the quantity received.
			txtQtyReceived.Text = liquidJob.QuantityReceived.ToString();
			txtTreatmentReceived.Text = liquidJob.TreatmentGiven ?? string.Empty;
			// The received date is today's local date in short form, not a value taken from the
			// job.
			txtDateReceived.Text = DateTime.Now.ToString("d");
			txtRepresentativeName.Text = liquidJob.ConsigneeRepresentativeName ?? string.Empty;

			// The button reads as change-sign when a signature exists and as sign when it does
			// not.
			if (liquidJob.ConsigneeSignature != null)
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

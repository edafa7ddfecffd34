/*
 * A liquid job detail section, shown as a table row, for the transporter: the job's carrier
 * company, address, licence, contact and transport type, the session's truck plate and driver
 * name, and the driver's signature. Update fills the outlets. SignOrModify opens a modal
 * SignatureViewController. On save, the drawing view takes the canvas's background and signature,
 * a non-null signature is stored as the job's driver signature and saved, and Updated is raised.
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
	[Register("TransporterViewController")]
	public partial class TransporterViewController : UIViewController, ISectionCell
	{
		private UITableViewCell m_tableViewCell;

		/// <summary>The row that shows this section: made on first call, holding the section's view.</summary>
		public UITableViewCell GetCell()
		{
			// Passed by ref so SectionCell.Get can fill it and return the same row on later calls.
			return SectionCell.Get(this, ref m_tableViewCell);
		}

		public nfloat GetCellHeight()
		{
			return View.Frame.Height;
		}
		/// <summary>
		/// Shared by all instances and set once, by the first constructor, to
		/// "Liquid.TransporterViewController".
		/// </summary>
		private static string LogSource = null;
	    public TransporterViewController()
		{
			if (LogSource == null)
			{
				LogSource = "Liquid.TransporterViewController";
			}
		}

		public override void DidReceiveMemoryWarning()
		{
		}

		public override void ViewDidLoad()
		{
            base.ViewDidLoad();
		}

		public override void ViewDidUnload()
		{
            base.ViewDidUnload();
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

		/// <summary>
		/// The transporter's details come from the liquid job, the vehicle and driver from the
		/// session. A null signature leaves any earlier image in place.
		/// </summary>
		public void Update(Session session, Job job)
		{
			var liquidJob = (LiquidJob)job;
			if (liquidJob.DriverSignature != null)
			{
				signature.Signature = liquidJob.DriverSignature;
			}
		    labCompanyName.Text = liquidJob.TransporterCompanyName ?? string.Empty;
			labAddr.Text = liquidJob.TransporterAddress ?? string.Empty;
		    var transportLicenseNumber = liquidJob.TransporterWasteCarrierNum;
		    // With IsAct, no carrier number gives the no-EPA text and a number is formatted into
		    // the EPA text. Otherwise the raw number is shown, or empty when null.
		    labLicenseNum.Text = session.IsAct ? (string.IsNullOrEmpty(transportLicenseNumber) ? TextConstants.GetText("STRING_NO_EPA_NUMBER") : String.Format(TextConstants.GetText("STRING_EPA_NUMBER"), transportLicenseNumber)) : transportLicenseNumber ?? string.Empty;
		    labVehicleRegoNum.Text = session.TruckPlateNumber ?? string.Empty;
		    // The raw transport type is written first, and the assignment's value becomes
		    // transType. A non-null type is then replaced by its text; a null type leaves the
		    // label null.
		    var transType = labTransportType.Text = liquidJob.TransportType;
		    if (transType != null)
		        labTransportType.Text = TextConstants.GetText(transType);
            labContactNum.Text = liquidJob.TransporterCompanyPhone ?? string.Empty;
			// The vehicle and driver come from the session, not the job.
			labDriverName.Text = session.DriverName ?? string.Empty;
			UpdateView();
		}

		private void UpdateView()
		{
		}
        
		public void SignOrModify()
		{
			// A new signature controller is made on each call, and its handlers are attached
			// before it is presented.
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
		    var view = (SignatureViewController) sender;
		    var session = AppDelegateCommon.SharedInstance.Session;

		    //need to get bitmap from view
		    signature.BackgroundColor = view.DrawCanvas.BackgroundColor;
		    signature.Signature = view.DrawCanvas.Signature;
		    if (view.DrawCanvas.Signature != null)
		    {
		        var signatureBytes = view.DrawCanvas.Signature;

		        // The selected job must be a LiquidJob, or the cast throws.
		        var job = (LiquidJob)session.SelectedJob;
		        job.DriverSignature = signatureBytes;
		        session.SaveModifiedJob(job);
            }

		    // The modal is dismissed and Updated is raised whether or not a signature was drawn.
		    DismissModalViewController(true);
		    OnUpdated();
		}

		[Outlet]
		private UILabel labCompanyName { get; set; }

		[Outlet]
		private UILabel labAddr { get; set; }

		[Outlet]
		private UILabel labLicenseNum { get; set; }

		[Outlet]
		private UILabel labVehicleRegoNum { get; set; }

		[Outlet]
		private UILabel labTransportType { get; set; }

		[Outlet]
		private UILabel labContactNum { get; set; }

		[Outlet]
		private UILabel labDriverName { get; set; }

		[Outlet]
		private DrawingView signature { get; set; }

		void ReleaseDesignerOutlets()
		{
            DisposeOutlets(labCompanyName, labAddr, labLicenseNum, labVehicleRegoNum, labTransportType, labContactNum, labDriverName, signature);
		}
	}
}

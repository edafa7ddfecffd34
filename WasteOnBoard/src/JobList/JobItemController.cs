/*
 * Fills one row of the job list from the session, addressed by site group, site and job index.
 * UpdateView first blanks the name, service text, sequence, badge and address, so a reused row
 * carries nothing over. It then shows the site part, the job part or both, by view mode; a
 * negative job index always takes the site part. The site part sets the pin, name, address or
 * status text and its colour, plus a badge chosen by ShowUpdateBadge. The job part writes the
 * service description, container count and job status.
 */
using System;

using System.Drawing;

using CoreGraphics;
using Foundation;
using UIKit;

using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard.JobList
{
	[Register("JobItemController")]
	public partial class JobItemController : UIViewController
	{
		public JobItemController()
		{
		}


		public override void DidReceiveMemoryWarning()
		{
		}

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

            labServiceDesc.Font = UIFont.SystemFontOfSize(16f);
		}

		public override void ViewDidUnload()
		{
            base.ViewDidUnload();
		}

        #region Properties and Events

        /// <summary>
        /// Holds the mode from the last UpdateView call.
        /// </summary>
        public JobItemViewMode ViewMode { get; set; }

	    public void UpdateView(Session session, int siteGroupIndex, int siteIndex, int jobIndex, JobItemViewMode viewMode)
	    {
		    // With no session the row is left untouched and keeps whatever it showed before.
		    if (session == null)
		    {
			    return;
		    }

		    // A reused row shows nothing of its last job.
		    ViewMode = viewMode;
		    labCustName.Text = "";
		    labServiceDesc.Text = "";
		    labSequence.Hidden = true;
		    HideJobSiteInfo();

		    // The group's row (no job) shows the group; a job's row its site, its job, or both.
		    if (viewMode == JobItemViewMode.SiteOnly || jobIndex < 0)
		    {
			    UpdateJobSiteInfo(session, siteGroupIndex, siteIndex, jobIndex);
		    }
		    else if (viewMode == JobItemViewMode.JobOnly)
		    {
			    UpdateJobInfo(session, siteGroupIndex, siteIndex, jobIndex);
		    }
		    else
		    {
			    // Any mode other than SiteOnly or JobOnly shows both parts, site first.
			    UpdateJobSiteInfo(session, siteGroupIndex, siteIndex, jobIndex);
			    UpdateJobInfo(session, siteGroupIndex, siteIndex, jobIndex);
		    }
	    }


	    private void UpdateJobSiteInfo(Session session, int siteGroupIndex, int siteIndex, int jobIndex)
	    {
		    labSequence.Hidden = true;

		    UIColor whiteClr = UIColor.White;
		    var grayClr = UIColor.DarkGray;
		    var redClr = UIColor.Red;
		    var blackClr = UIColor.Black;


		    var jobSiteData = ModelData.GetJobSiteData(session, siteGroupIndex, siteIndex, true);
		    string addrString;

		    // pin icon
		    if (jobIndex == -1)
		    {
			    // On a group row the name and address move right by 15 points: x 46+15 = 61 and
			    // width 178-15 = 163, against the job row's 48 and 178.
			    const float offset = 15.0f;
			    // On a group row, the origin circle image is shown when IsToSite is true; when it
			    // is false there is no pin.
			    if (!jobSiteData.IsToSite)
			    {
				    imgPin.Image = null;
			    }
			    else
			    {
				    imgPin.Image = UIImage.FromFile(@"Images/origin_circle.png"); // origin
			    }
			    labCustName.TextColor = blackClr;
			    labCustName.Text = jobSiteData.IsToSite ? TextConstants.GetText("WORD_DESTINATION") : TextConstants.GetText("WORD_ORIGIN");
			    labCustName.Frame = new CGRect(46 + offset, 5, 178 - offset, 26);

			    // The status order is en route, then left, then arrived. For example, with both
			    // LeftSiteAt and ArrivedSiteAt set, the left time shows in red. With none set, the
			    // tap-to-arrive prompt shows in black.
			    if (jobSiteData.JobSiteGroup.EnRouteAt != null)
			    {
				    labAddress.TextColor = grayClr;
				    addrString = TextConstants.GetFormattedText("LABEL_ENROUTE_AT", new[] { jobSiteData.JobSiteGroup.EnRouteAt.ToString() });
			    }
			    else if (jobSiteData.JobSiteGroup.LeftSiteAt != null)
			    {
				    labAddress.TextColor = redClr;
				    addrString = jobSiteData.JobSiteGroup.LeftSiteAt.Value.ToLocalTimeDisplayString();
			    }
			    else if (jobSiteData.JobSiteGroup.ArrivedSiteAt != null)
			    {
				    labAddress.TextColor = blackClr;
				    addrString = jobSiteData.JobSiteGroup.ArrivedSiteAt.Value.ToLocalTimeDisplayString();
			    }
			    else
			    {
				    labAddress.TextColor = blackClr;
				    addrString = TextConstants.GetText("LABEL_TAP_TO_ARRIVE");
			    }

			    // The badge comes from the session's in-progress job site data, not from this
			    // row's site indices.
			    ShowUpdateBadge(OperationAction.InProgress);

			    labAddress.Frame = new CGRect(46 + offset, 30, 178 - offset, 33);
			    labAddress.Text = addrString;
			    labAddress.LineBreakMode = UILineBreakMode.WordWrap;
			    labAddress.Lines = 2;

			    // Group rows have no sub-address line.
			    lblSubAddress.Text = string.Empty;
		    }
		    else
		    {
			    // jobIndex > -1
			    labSequence.Hidden = false;
			    // The sequence is one-based: siteIndex 0 shows "1".
			    labSequence.Text = (siteIndex + 1).ToString();
			    if (!jobSiteData.IsToSite)
			    {
				    // The first job at a site (jobIndex 0) gets a circle pin and later jobs get a
				    // square; IsToSite picks the destination or the origin images.
				    imgPin.Image = jobIndex == 0 ? UIImage.FromFile(@"Images/origin_circle.png") : UIImage.FromFile(@"Images/origin_square.png");
			    }
			    else
			    {
				    imgPin.Image = jobIndex == 0 ? UIImage.FromFile(@"Images/destination_circle.png") : UIImage.FromFile(@"Images/destination_square.png");
			    }
			    addrString = jobSiteData.GetAddress();

			    if (jobSiteData.JobSiteGroup.EnRouteAt != null)
			    {
				    labAddress.TextColor = grayClr;
				    addrString = TextConstants.GetFormattedText("LABEL_ENROUTE_AT", new[] { jobSiteData.JobSiteGroup.EnRouteAt.ToString() });
			    }
			    else if (jobSiteData.JobSiteGroup.LeftSiteAt != null)
			    {
				    labAddress.TextColor = redClr;
				    addrString = jobSiteData.JobSiteGroup.LeftSiteAt.Value.ToLocalTimeDisplayString();
			    }
			    else if (jobSiteData.JobSiteGroup.ArrivedSiteAt != null)
			    {
				    labAddress.TextColor = blackClr;
				    addrString = jobSiteData.JobSiteGroup.ArrivedSiteAt.Value.ToLocalTimeDisplayString();
			    }
			    else
			    {
				    labAddress.TextColor = blackClr;
				    // With no status time the address stays and the tap prompt goes on a new line;
				    // any status time replaces the address entirely.
				    addrString = addrString + Environment.NewLine + TextConstants.GetText("LABEL_TAP_TO_ARRIVE");
			    }

			    ShowUpdateBadge(OperationAction.InProgress);

				//  Custom site name  or generated name
				labCustName.TextColor = jobSiteData.HasPermTemp ? grayClr : blackClr;
				labCustName.Text = jobSiteData.GetSiteName(TextConstants.Label.No_Name);
			    // The frame is set on every call, because a reused cell may still carry a group
			    // row's shifted frame.
			    labCustName.Frame = new CGRect(48, 5, 178, 26);

			    // Shows the client site number if available, a placeholder if not
			    lblSubAddress.Text =
				    !string.IsNullOrEmpty(jobSiteData.ClientNumber)
					    ? jobSiteData.ClientNumber
					    : TextConstants.GetText(TextConstants.Label.No_ClientNumber);

			    labAddress.Text = addrString;
			    labAddress.LineBreakMode = UILineBreakMode.WordWrap;
			    labAddress.Lines = 2;
		    }
	    }

	    /// <summary>
	    /// The badge text is pend when the site was remotely printed; otherwise, for an exited
	    /// site, it is sign or deliver, chosen by IsToSite. With no job site data there is no
	    /// badge.
	    /// </summary>
	    private void ShowUpdateBadge(OperationAction operation)
		{
			var session = AppDelegateCommon.SharedInstance.Session;
			var jobSiteData = ModelData.GetJobSiteData(session, operation);

			var unread = false;
			string text = null;
		    if (jobSiteData != null)
		    {
		        unread = jobSiteData.Unread;
		        var remotePrinted = jobSiteData.RemotePrinted;

		        if (remotePrinted)
		            text = TextConstants.GetText("LABEL_PEND");
		        else if (jobSiteData.Exited)
		            text = jobSiteData.IsToSite
		                ? TextConstants.GetText("LABEL_JOB_SIGN")
		                : TextConstants.GetText("LABEL_JOB_DEL");
		    }

		    ShowUpdateBadge(unread, text);
		}

		/// <summary>
		/// Unread wins and shows the new badge, and pend, deliver or sign text shows the pending
		/// badge; anything else clears the image. The file is the badge text lower-cased under
		/// iPad_Images, so a badge text of "Pending" would load iPad_Images/pending.png.
		/// </summary>
		private void ShowUpdateBadge(bool unread, string text)
		{
			string badge = null;

			if (unread)
			{
				badge = TextConstants.GetText(TextConstants.Label.New);
			}
			else if (text == TextConstants.GetText("LABEL_PEND"))
			{
				badge = TextConstants.GetText(TextConstants.Label.Pending);
			}
			else if (text == TextConstants.GetText("LABEL_JOB_DEL") || text == TextConstants.GetText("LABEL_JOB_SIGN"))
			{
				badge = TextConstants.GetText(TextConstants.Label.Pending);
			}

			imgWarning.Image = badge != null ? UIImage.FromFile(String.Format(@"iPad_Images/{0}.png", badge.ToLower())) : null;
		}

		/// <summary>
		/// Clears the badge and both address lines; UpdateView clears the name, service text and
		/// sequence itself.
		/// </summary>
		private void HideJobSiteInfo()
		{
			imgWarning.Image = null;
			labAddress.Text = "";
			lblSubAddress.Text = "";
		}

		private void UpdateJobInfo(Session session, int siteGroupIndex, int siteIndex, int jobIndex)
		{
			var job = ModelData.GetJob(session, siteGroupIndex, siteIndex, jobIndex);
			// jobSite is the same object as job, so the container count is read from the job.
			var jobSite = job;

			labServiceDesc.Text = job.ServiceDescription;
			// The container count is appended only when above zero, for example "Empty bin" with 2
			// containers becomes "Empty bin (2)".
			if (jobSite.ContainersToService > 0)
			{
				labServiceDesc.Text += @" (" + jobSite.ContainersToService.ToString() + ")";
			}
			// The job's status follows, e.g. "Empty container: In progress".
			labServiceDesc.Text += ": " + EnumDescriptionAttribute.TextOf(job.JobStatus);
			imgTreeLine.ClipsToBounds = true;
		    // The tree line image shows only when its view sits below the top of the row (Y
		    // greater than zero), and it is clipped to its bounds.
		    imgTreeLine.Image = imgTreeLine.Frame.Y > 0.0 ? UIImage.FromFile(@"Images/tree_line.png") : null;
		}

	    public nfloat CellHeight
	    {
            // The row's height is the loaded view's frame height.
            get { return View.Frame.Height; }
	    }
        #endregion

        #region UI Binding

        #region Outlets
        [Outlet("imgPin")]
		private UIKit.UIImageView imgPin { get; set; }

		[Outlet("imgTreeLine")]
		private UIKit.UIImageView imgTreeLine { get; set; }

		[Outlet("imgWarning")]
		private UIKit.UIImageView imgWarning { get; set; }

		[Outlet("labAddress")]
		private UIKit.UILabel labAddress { get; set; }

		[Outlet("labCustName")]
		private UIKit.UILabel labCustName { get; set; }

		[Outlet("labPlusMinus")]
		private UIKit.UILabel labPlusMinus { get; set; }

		[Outlet("labSequence")]
		private UIKit.UILabel labSequence { get; set; }

		[Outlet("labServiceDesc")]
		private UIKit.UILabel labServiceDesc { get; set; }

		[Outlet("lblSubAddress")]
		private UIKit.UILabel lblSubAddress { get; set; }
        #endregion

		void ReleaseDesignerOutlets()
		{
            DisposeOutlets(imgPin, imgTreeLine, imgWarning, labAddress, labCustName, labPlusMinus, labSequence, labServiceDesc, lblSubAddress);
		}

		/// <summary>
		/// Null outlets are skipped by the null-conditional call.
		/// </summary>
		static void DisposeOutlets(params UIView[] outlets)
		{
			foreach (var outlet in outlets)
				outlet?.Dispose();
		}

        #endregion
    }
}

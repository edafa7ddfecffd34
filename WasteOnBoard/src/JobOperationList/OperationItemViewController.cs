/*
 * Shows one dispatcher change to a job as a table row. OperationItemCell places an
 * OperationItemViewController's view in its content view, stretches it to the cell in
 * LayoutSubviews and passes UpdateCell to the controller's Update. Update fills the customer,
 * address, service and action labels, rebuilds the answer segments and selects the current
 * decision.
 */
using System;
using System.Linq;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Foundation;

namespace WasteOnBoard.JobOperationList
{
	[Register ("OperationItemViewController")]
	public partial class OperationItemViewController : UIViewController
	{
		#region Constructors

		public OperationItemViewController ()
		{
		}

		#endregion

		#region Override Methods

		public override void DidReceiveMemoryWarning ()
		{
			
		}

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			// The answer control only displays the decision; answers are given by taps on the row,
			// which the list's source handles.
			segAnswer.Enabled = false;
		}

		#endregion

		/// <summary>
		/// The row's height: the view's.
		/// </summary>
		public nfloat ContentHeightForTableViewCell {
			get { return View.Frame.Height; }
		}

		/// <summary>
		/// The change's job (customer, address, service), what the dispatcher did, and the answer.
		/// </summary>
		public void Update (Session session, JobOperation newData)
		{
			var job = newData.NewJob;
			labCustName.Text = job.CustName;
			// Empty address parts are skipped. For example, an empty first address line with city
			// "Town" shows just "Town".
			labAddr.Text = string.Join (", ", new [] { job.CustAddress1, job.CustCity }.Where (a => !string.IsNullOrEmpty (a)));
			labServDesc.Text = job.ServiceDescription;
			// Add shows "New job", Remove shows "Job removed", and any other action shows "Job
			// changed".
			labOperationDesc.Text = TextConstants.GetText (newData.Action == OperationAction.Add ? "New job" : newData.Action == OperationAction.Remove ? "Job removed" : "Job changed");
			segAnswer.RemoveAllSegments ();
			segAnswer.InsertSegment (TextConstants.GetText (newData.PromptType == OperationPrompt.Acknowledge ? "Acknowledge" : "Accept"), 0, false);
			// An acknowledge prompt gets a single segment. Every other prompt gets Accept at 0 and
			// Reject at 1.
			if (newData.PromptType != OperationPrompt.Acknowledge)
				segAnswer.InsertSegment (TextConstants.GetText ("Reject"), 1, false);
			// Undecided clears the selection with -1, Rejected selects 1, and any other decision
			// selects 0.
			segAnswer.SelectedSegment = newData.Decision == OperationDecision.Undecided ? -1 : newData.Decision == OperationDecision.Rejected ? 1 : 0;
		}
	}

	public class OperationItemCell : UITableViewCell
	{
		public static readonly NSString ReusableId = new NSString ("OperationItemCell");

		OperationItemViewController m_dataView;

		public OperationItemCell ()
		{
		}

		/// <summary>
		/// A reusable cell whose content is the change's view.
		/// </summary>
		public OperationItemCell (NSString identKey) : base (UITableViewCellStyle.Default, identKey)
		{
			// Each cell owns its own controller, and that controller's view stays with the cell
			// across reuse.
			m_dataView = new OperationItemViewController ();
			ContentView.AddSubview (m_dataView.View);
		}

		public override void LayoutSubviews ()
		{
			base.LayoutSubviews ();
			m_dataView.View.Frame = ContentView.Bounds;
		}

		public nfloat CellHeight {
			// The cell's height is the hosted view's frame height.
			get { return m_dataView.ContentHeightForTableViewCell; }
		}

		public void UpdateCell (Session session, JobOperation newData)
		{
			m_dataView.Update (session, newData);
		}
	}
}

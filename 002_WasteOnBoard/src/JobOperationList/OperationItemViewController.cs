using System;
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
			
		}

		#endregion

		public nfloat ContentHeightForTableViewCell { get; }

		public void Update (Session session, JobOperation newData)
		{
		}
	}

	public class OperationItemCell : UITableViewCell
	{
		/// <summary>
		/// Cells are dequeued by this id, so it must match the id used at registration.
		/// </summary>
		public static readonly NSString ReusableId = new NSString ("OperationItemCell");

		OperationItemViewController m_dataView;

		public OperationItemCell ()
		{
		}

		public OperationItemCell (NSString identKey)
		{
		}

		public override void LayoutSubviews ()
		{
		}

		/// <summary>
		/// Height of the cell, to be reported to the table's row-height callback.
		/// </summary>
		public nfloat CellHeight { get; }

		public void UpdateCell (Session session, JobOperation newData)
		{
		}
	}
}

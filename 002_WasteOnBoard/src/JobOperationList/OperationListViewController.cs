using System;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Foundation;

namespace WasteOnBoard.JobOperationList
{
	[Register ("OperationListViewController")]
	public partial class OperationListViewController : UIViewController
	{
		#region Private Variables

		const string ViewName = "OperationList";
		DataSource m_dataSource;

		#endregion

		#region Constructors

		public OperationListViewController ()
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

		#region Private Methods and Operators

		private void HandleClickedBtnRejectAll (object sender, EventArgs e)
		{
			
		}

		private void HandleClickedBtnAcceptAll (object sender, EventArgs e)
		{
			
		}

		private void HandleClickedBtnCancel (object sender, EventArgs e)
		{
			
		}

		private void HandleClickedBtnDone (object sender, EventArgs e)
		{
			
		}

		#endregion

		#region Public Methods and Operators

		public event EventHandler Closing;

		/// <summary>
		/// The handler is copied to a local first, so a subscriber removed between the null check
		/// and the call cannot cause a null reference.
		/// </summary>
		void OnClosing ()
		{
			var ev = Closing;
			if (ev != null)
				ev (this, EventArgs.Empty);
		}

		public Session Session { get; set; }

		#endregion

		void ReloadList ()
		{
		}

		#region Nested Classes

		/// <summary>
		/// The source keeps its owning controller so row callbacks can reach the controller's
		/// state.
		/// </summary>
		class DataSource : UITableViewSource
		{
			OperationListViewController m_controller;

			public DataSource (OperationListViewController controller)
			{
				m_controller = controller;
			}
		}

		#endregion
	}
}

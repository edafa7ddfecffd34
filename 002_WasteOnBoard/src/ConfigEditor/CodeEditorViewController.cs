using System;
using Dalvaria.WasteOnBoard.Model;

using Foundation;
using UIKit;

namespace WasteOnBoard.ConfigEditor
{
	[Register("CodeEditorViewController")]
	public class CodeEditorViewController : UIViewController
	{
		#region Constructors
		
		public CodeEditorViewController ()
			:base ("CodeEditor", null)
		{
		}
		#endregion
		
		#region Public Methods

		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();
		}
		
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			// Refreshed on load because Code may have been set before the view existed.
			UpdateView ();

			this.NavigationItem.LeftBarButtonItem = new UIBarButtonItem (
				UIBarButtonSystemItem.Cancel, HandleBtnCancelClicked);
			this.NavigationItem.RightBarButtonItem = new UIBarButtonItem (
				UIBarButtonSystemItem.Done, HandleBtnDoneClicked);
		}

		/// <summary>
		/// Done and Cancel both only pop the view; neither raises Saved or Cancelled.
		/// </summary>
		private void HandleBtnDoneClicked (object sender, EventArgs e)
		{
			this.NavigationController.PopViewControllerAnimated (true);
		}
		
		private void HandleBtnCancelClicked (object sender, EventArgs e)
		{
			this.NavigationController.PopViewControllerAnimated (true);
		}
		
		public override void ViewDidUnload ()
		{
			this.ReleaseDesignerOutlets ();
			
			base.ViewDidUnload ();
		}
		
		#endregion
		
		#region Public Properties
		
		public event EventHandler Saved;
		
		public event EventHandler Cancelled;
		
		/// <summary>
		/// The value is not stored; setting it only triggers a refresh.
		/// </summary>
		public Code Code
		{
			set {
				this.UpdateView ();
			}
		}
		
		#region Private Methods
		private void UpdateView()
		{
		}
		#endregion
		#endregion

		#region Outlets

		[Outlet]
		UITextField txtId { get; set; }

		[Outlet]
		UITextField txtDescription { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (txtId != null) {
				txtId.Dispose ();
				txtId = null;
			}
			if (txtDescription != null) {
				txtDescription.Dispose ();
				txtDescription = null;
			}
		}

		#endregion
	}
}

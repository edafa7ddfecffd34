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
		/// Done keeps the id and description typed into the code and raises Saved; Cancel raises
		/// Cancelled. The listener closes the editor.
		/// </summary>
		private void HandleBtnDoneClicked (object sender, EventArgs e)
		{
			if (m_code != null) {
				m_code.Id = txtId.Text;
				m_code.Description = txtDescription.Text;
			}
			Saved?.Invoke (this, EventArgs.Empty);
		}
		
		private void HandleBtnCancelClicked (object sender, EventArgs e)
		{
			Cancelled?.Invoke (this, EventArgs.Empty);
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
		
		Code m_code;

		/// <summary>
		/// The code being edited; setting it shows it.
		/// </summary>
		public Code Code
		{
			set {
				m_code = value;
				this.UpdateView ();
			}
		}
		
		#region Private Methods
		/// <summary>
		/// Shows the code's id and description once the view is loaded.
		/// </summary>
		private void UpdateView()
		{
			if (txtId == null || m_code == null)
				return;
			txtId.Text = m_code.Id;
			txtDescription.Text = m_code.Description;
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

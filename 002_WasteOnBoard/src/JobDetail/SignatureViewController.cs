using System;

using UIKit;


using Dalvaria.WasteOnBoard.Model;

using CoreGraphics;
using Foundation;
using ObjCRuntime;
using MessageUI;

namespace WasteOnBoard.JobDetail
{
	[Register ("SignatureViewController")]
	public partial class SignatureViewController : UIViewController
	{
		#region Private Variables

		/// <summary>
		/// Name of the view loaded by this controller.
		/// </summary>
		private const string ViewName = "SignatureView";
		private string btnSaveText;

		#endregion

		#region Constructors

		public SignatureViewController ()
		{
		}

		public SignatureViewController(string saveText)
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

		void HandleSaveClicked (object sender, EventArgs e)
		{
			
		}

		void HandleCancelClicked (object sender, EventArgs e)
		{
			
		}

		public override void ViewDidUnload ()
		{
			
		}

		public override void ViewDidAppear (bool animated)
		{
			
		}

		public override void ViewDidDisappear (bool animated)
		{
			
		}

		#endregion

		#region Public Methods and Operators

		public string Detail { get; set; }

		/// <summary>
		/// Raised when the signature is saved; Cancelled is raised when the screen is dismissed
		/// without saving.
		/// </summary>
		public event EventHandler Saved;

		public event EventHandler Cancelled;

		public string PrintName { get; set; }

		public string ContentHtmlString { get; set; }

		/// <summary>The canvas the signature is drawn on.</summary>
		internal DrawingView DrawCanvas
		{
			get { return signature; }
		}
		#endregion

		#region Methods

		#endregion

		public void UpdateView ()
		{
		}
	}
}

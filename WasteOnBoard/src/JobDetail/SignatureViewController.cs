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

		public SignatureViewController () : base (ViewName, null)
		{
		}

		/// <summary>
		/// saveText is the title of the save button (Save when null).
		/// </summary>
		public SignatureViewController(string saveText) : this ()
		{
			btnSaveText = saveText;
		}

		#endregion

		#region Override Methods

		public override void DidReceiveMemoryWarning ()
		{
			base.DidReceiveMemoryWarning ();
		}

		/// <summary>
		/// The pad starts empty; the name printed, the text above the pad and what is signed for
		/// (a page) come from the properties.
		/// </summary>
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			Title = TextConstants.GetText ("Signature");
			if (btnSaveText != null)
				btnSave.Title = btnSaveText;
			btnSave.Clicked += HandleSaveClicked;
			btnCancel.Clicked += HandleCancelClicked;
			signature.Touched += (sender, e) => UpdateView ();
			UpdateView ();
		}

		/// <summary>
		/// Save is raised with the name printed taken from its field; nothing drawn saves nothing.
		/// </summary>
		void HandleSaveClicked (object sender, EventArgs e)
		{
			if (signature.IsEmpty)
				return;
			PrintName = txtPrintName.Text;
			Saved?.Invoke (this, EventArgs.Empty);
		}

		void HandleCancelClicked (object sender, EventArgs e)
		{
			Cancelled?.Invoke (this, EventArgs.Empty);
		}

		public override void ViewDidUnload ()
		{
			base.ViewDidUnload ();
			ReleaseDesignerOutlets ();
		}

		public override void ViewDidAppear (bool animated)
		{
			base.ViewDidAppear (animated);
			UpdateView ();
		}

		public override void ViewDidDisappear (bool animated)
		{
			base.ViewDidDisappear (animated);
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

		/// <summary>
		/// Shows the name, the text above the pad, the page signed for, and Save once something is drawn.
		/// </summary>
		public void UpdateView ()
		{
			if (!IsViewLoaded)
				return;
			if (string.IsNullOrEmpty (txtPrintName.Text))
				txtPrintName.Text = PrintName;
			labSignature.Text = Detail ?? TextConstants.GetText ("Please sign below");
			if (ContentHtmlString != null)
				webContent.LoadHtmlString (ContentHtmlString, null);
			webContent.Hidden = ContentHtmlString == null;
			btnSave.Enabled = !signature.IsEmpty;
		}
	}
}

using System;
using Foundation;
using UIKit;
using CoreGraphics;
using MonoTouch.Dialog;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Util;
using Dalvaria.WasteOnBoard.UILib;
using MyCardView = Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.JobDetail
{
	/// <summary>
	/// Registered under this name so a storyboard or XIB can instantiate the class; renaming either
	/// side breaks the link.
	/// </summary>
	[Register("PaymentDetailsController")]
	public class PaymentDetailsController : UIViewController
	{
		#region Constants

		private const string ViewName = "PaymentDetails";

		#endregion
		#region Fields

		#endregion
		#region Constructors / Destructor

		/// <summary>
		/// Called by the runtime when wrapping an existing native instance; needed for objects
		/// created from a nib or storyboard.
		/// </summary>
		public PaymentDetailsController(IntPtr handle) : base(handle)
		{
		}
		
		/// <summary>
		/// Used when the view controller is restored from an archived storyboard or nib.
		/// </summary>
		[Export("initWithCoder:")]
		public PaymentDetailsController(NSCoder coder) : base(coder) {
		}

		/// <summary>
		/// Loads the nib named "PaymentDetailsController" from the main bundle, so the nib file
		/// must keep that name.
		/// </summary>
		public PaymentDetailsController(): base("PaymentDetailsController", null)
		{
		}

		#endregion
		#region Methods

		void Initialize() {
		}

		#endregion
		#region Properties

		/// <summary>
		/// Write-only; the session is only supplied, never read back through this property.
		/// </summary>
		public Session Session {set{}
		}

		public Job Job {set{}
		}

		#endregion
		#region Event Handlers

		void UpdateView() {
		}
		void UpdateChequeNum() {
		}


		#endregion
		#region UIViewController Members

		public override void ViewDidLoad() {
		}
		
		public override void ViewDidAppear(bool animated) {
		}
		
		/// <summary>
		/// Always calls the base implementation so UIKit's own disappearance handling still runs.
		/// </summary>
		public override void ViewDidDisappear (bool animated)
		{
			base.ViewDidDisappear (animated);
		}
		
		void HandleClickedBtnNext (object sender, EventArgs e)
		{
		}

		#endregion

		/// <summary>
		/// Raised when the payment step moves on to saving the job; listeners attach through add
		/// and remove.
		/// </summary>
		public event EventHandler SavingJob {
			add{}
			remove{}
		}
		public event EventHandler Cancelled {
			add{}
			remove{}
		}

		/// <summary>
		/// Bound to the "cancel:" selector wired up in the nib; the selector string must match the
		/// connection.
		/// </summary>
		[Action("cancel:")]
		void cancel (UIBarButtonItem sender)
		{
		}

		#region XCode Inspectors

		/// <summary>
		/// Outlets are filled in from the nib, so they must not be used before the view has loaded.
		/// </summary>
		[Outlet]
		UITextField amount {set{}}

		[Outlet]
		UIBarButtonItem btnCancel {set{}}

		[Outlet]
		UIBarButtonItem btnNext {set{}}

		[Outlet]
		UITextField chequeNum {set{}}

		[Outlet]
		UILabel labAmountDue {set{}}

		[Outlet]
		UILabel labAmountPaid {set{}}

		[Outlet]
		UILabel labPayMethod {set{}}

		[Outlet]
		UILabel labPayStatus {set{}}

		[Outlet]
		UILabel labPrice {set{}}

		[Outlet]
		UISegmentedControl payMethod {set{}}

		/// <summary>
		/// Releases the nib-bound outlets when the view goes away.
		/// </summary>
		void ReleaseDesignerOutlets()
		{
		}
		#endregion
	}
    /// <summary>
    /// Cell registered for lookup from its nib; Key is the reuse identifier that table views
    /// dequeue it by.
    /// </summary>
    [Register("PaymentDetailsCell")]
    public class PaymentDetailsCell : UITableViewCell, MyCardView.IUpdatableView
    {
        #region Constants

        public static readonly UINib Nib;
        /// <summary>
        /// Must equal the identifier set on the cell in the nib, or dequeuing returns no cell of
        /// this type.
        /// </summary>
        public static readonly NSString Key = new NSString("PaymentDetailsCell");

        #endregion
        #region Fields

        #endregion
        #region Constructors / Destructor

        public PaymentDetailsCell(IntPtr handle) : base(handle) { }

        #endregion
        #region Methods
        public override void LayoutSubviews()
        {
        }
        #endregion
        #region Properties
        public Job Job {set{}}
        public Session Session {set{}}
        #endregion

        #region Implementation of IUpdatableView

        public void UpdateView()
        {
        }

        #endregion

        #region Implementation of IMayBeDisabled

        public bool Enabled {set{}}
        #endregion
        #region Action

        /// <summary>
        /// Bound to the "OnEdit:" selector connected in the cell's nib.
        /// </summary>
        [Action("OnEdit:")]
        void OnEdit (Foundation.NSObject sender)
        {
        }

        public void ShowPaymentDetailWindow ()
        {
        }

        #endregion
        #region XCode Inspectors

        [Outlet]
        UILabel amount {set{}}

        [Outlet]
        UIButton btnEdit {set{}}

        [Outlet]
        UILabel chequeNum {set{}}

        [Outlet]
        UILabel labAmountDue {set{}}

        [Outlet]
        UILabel labAmountPaid {set{}}

        [Outlet]
        UILabel labBookingType {set{}}

        [Outlet]
        UILabel labPayMethod {set{}}

        [Outlet]
        UILabel labPayStatus {set{}}

        [Outlet]
        UILabel labPrice {set{}}

        [Outlet]
        UILabel paymentMethod {set{}}

        void ReleaseDesignerOutlets()
        {
        }
        #endregion
    }
    
	[Register("SignatureCell")]
	public class SignatureCell : UITableViewCell, MyCardView.IUpdatableView
	{
		/// <summary>
		/// Unlike the other cells, this key is null, so the cell cannot be dequeued by it.
		/// </summary>
		public static readonly NSString Key = null;

		[Outlet]
		UIButton btnSign {set{}}

		[Outlet]
		UILabel labPrintName {set{}}

		[Outlet]
		UILabel labSignature {set{}}

		[Outlet]
		DrawingView signature {set{}}

		/// <summary>
		/// Events are wired in the constructor because cells from a nib are created through this
		/// handle constructor.
		/// </summary>
		public SignatureCell(IntPtr handle) : base(handle)
		{
			WireupEvents();
		}

		void WireupEvents()
		{    
		}

		void ReleaseDesignerOutlets()
		{
		}

		#region Implementation of IUpdatableView

		public void UpdateView()
		{
		}

		private void OnCustomerSignatureClicked()
		{
		}

		#endregion

		#region Properties

		public Job Job {set{}}

		public Session Session {set{}}

		/// <summary>
		/// Loads a fresh UINib from the main bundle on every read, unlike the cached static Nib in
		/// other cells.
		/// </summary>
		public static UINib Nib {
			get { return UINib.FromName ("SignatureCell", NSBundle.MainBundle); }
		}

		#endregion
	}
}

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

		Session m_session;
		Job m_job;
		EventHandler m_savingJob;
		EventHandler m_cancelled;

		/// <summary>The methods offered, in the order of the method segments.</summary>
		static readonly Job.PaymentMethod[] Methods = { Job.PaymentMethod.Cash, Job.PaymentMethod.Cheque, Job.PaymentMethod.CreditCard };

		#endregion
		#region Constructors / Destructor

		/// <summary>
		/// Called by the runtime when wrapping an existing native instance; needed for objects
		/// created from a nib or storyboard.
		/// </summary>
		public PaymentDetailsController(IntPtr handle) : base(handle)
		{
			Initialize();
		}
		
		/// <summary>
		/// Used when the view controller is restored from an archived storyboard or nib.
		/// </summary>
		[Export("initWithCoder:")]
		public PaymentDetailsController(NSCoder coder) : base(coder) {
			Initialize();
		}

		/// <summary>
		/// Loads the nib named "PaymentDetailsController" from the main bundle, so the nib file
		/// must keep that name.
		/// </summary>
		public PaymentDetailsController(): base("PaymentDetailsController", null)
		{
			Initialize();
		}

		#endregion
		#region Methods

		void Initialize() {
			Title = TextConstants.GetText("Payment");
		}

		#endregion
		#region Properties

		/// <summary>
		/// Write-only; the session is only supplied, never read back through this property.
		/// </summary>
		public Session Session {set{ m_session = value; }
		}

		public Job Job {set{ m_job = value; UpdateView(); }
		}

		#endregion
		#region Event Handlers

		/// <summary>
		/// The job's price (with its misc charges), what was paid and is due, its status and the
		/// customer's preferred method; the amount taken on site (the due amount until one is
		/// given) and its method.
		/// </summary>
		void UpdateView() {
			if (!IsViewLoaded || m_job == null)
				return;
			labPrice.Text = Dalvaria.WasteOnBoard.DataAccess.HtmlPaymentDetailBuilder.TotalOf(m_job).ToString("0.00");
			labAmountPaid.Text = m_job.PayAmountHasPaid.ToString("0.00");
			labAmountDue.Text = Dalvaria.WasteOnBoard.DataAccess.HtmlPaymentDetailBuilder.DueOf(m_job).ToString("0.00");
			labPayStatus.Text = TextConstants.GetText(m_job.PayStatus.ToString());
			labPayMethod.Text = TextConstants.GetText(m_job.PayMethodPrefered.ToString());
			amount.Text = (m_job.PayAmountOnSite != 0 ? m_job.PayAmountOnSite : Math.Max(0, m_job.PayAmountDue)).ToString("0.00");
			payMethod.SelectedSegment = Math.Max(0, Array.IndexOf(Methods, m_job.PayMethodOnSite));
			chequeNum.Text = m_job.PayRefOnSite;
			UpdateChequeNum();
		}

		/// <summary>
		/// A cheque's number is asked for; other methods have none.
		/// </summary>
		void UpdateChequeNum() {
			chequeNum.Hidden = Methods[Math.Max(0, (int)payMethod.SelectedSegment)] != Job.PaymentMethod.Cheque;
		}


		#endregion
		#region UIViewController Members

		public override void ViewDidLoad() {
			base.ViewDidLoad();
			for (int i = 0; i < Methods.Length; i++)
				payMethod.InsertSegment(TextConstants.GetText(Methods[i].ToString()), i, false);
			payMethod.ValueChanged += (sender, e) => UpdateChequeNum();
			btnNext.Clicked += HandleClickedBtnNext;
			UpdateView();
		}
		
		public override void ViewDidAppear(bool animated) {
			base.ViewDidAppear(animated);
			UpdateView();
		}
		
		/// <summary>
		/// Always calls the base implementation so UIKit's own disappearance handling still runs.
		/// </summary>
		public override void ViewDidDisappear (bool animated)
		{
			base.ViewDidDisappear (animated);
		}
		
		/// <summary>
		/// The amount taken on site, its method and cheque number go on the job, which is saved (and
		/// reported); then the job is to be saved by the owner.
		/// </summary>
		void HandleClickedBtnNext (object sender, EventArgs e)
		{
			double paid;
			if (!double.TryParse(amount.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out paid) || paid < 0) {
				AppDelegateCommon.SharedInstance.ShowAlert(Title, TextConstants.GetText("Please enter the amount paid."), TextConstants.GetText(TextConstants.Label.Done));
				return;
			}
			m_job.PayAmountOnSite = paid;
			m_job.PayMethodOnSite = Methods[Math.Max(0, (int)payMethod.SelectedSegment)];
			m_job.PayRefOnSite = chequeNum.Hidden ? null : chequeNum.Text;
			m_session.SaveModifiedJob(m_job);
			m_savingJob?.Invoke(this, EventArgs.Empty);
		}

		#endregion

		/// <summary>
		/// Raised when the payment step moves on to saving the job; listeners attach through add
		/// and remove.
		/// </summary>
		public event EventHandler SavingJob {
			add{ m_savingJob += value; }
			remove{ m_savingJob -= value; }
		}
		public event EventHandler Cancelled {
			add{ m_cancelled += value; }
			remove{ m_cancelled -= value; }
		}

		/// <summary>
		/// Bound to the "cancel:" selector wired up in the nib; the selector string must match the
		/// connection.
		/// </summary>
		[Action("cancel:")]
		void cancel (UIBarButtonItem sender)
		{
			m_cancelled?.Invoke(this, EventArgs.Empty);
		}

		#region XCode Inspectors

		/// <summary>
		/// Outlets are filled in from the nib, so they must not be used before the view has loaded.
		/// </summary>
		[Outlet]
		UITextField amount { get; set; }

		[Outlet]
		UIBarButtonItem btnCancel { get; set; }

		[Outlet]
		UIBarButtonItem btnNext { get; set; }

		[Outlet]
		UITextField chequeNum { get; set; }

		[Outlet]
		UILabel labAmountDue { get; set; }

		[Outlet]
		UILabel labAmountPaid { get; set; }

		[Outlet]
		UILabel labPayMethod { get; set; }

		[Outlet]
		UILabel labPayStatus { get; set; }

		[Outlet]
		UILabel labPrice { get; set; }

		[Outlet]
		UISegmentedControl payMethod { get; set; }

		/// <summary>
		/// Releases the nib-bound outlets when the view goes away.
		/// </summary>
		void ReleaseDesignerOutlets()
		{
			amount = null;
			btnCancel = null;
			btnNext = null;
			chequeNum = null;
			labAmountDue = labAmountPaid = labPayMethod = labPayStatus = labPrice = null;
			payMethod = null;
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

        public static readonly UINib Nib = UINib.FromName("PaymentDetailsCell", NSBundle.MainBundle);
        /// <summary>
        /// Must equal the identifier set on the cell in the nib, or dequeuing returns no cell of
        /// this type.
        /// </summary>
        public static readonly NSString Key = new NSString("PaymentDetailsCell");

        #endregion
        #region Fields

        Job m_job;
        Session m_session;
        bool m_enabled = true;

        #endregion
        #region Constructors / Destructor

        public PaymentDetailsCell(IntPtr handle) : base(handle) { }

        #endregion
        #region Methods
        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
            UpdateView();
        }
        #endregion
        #region Properties
        public Job Job { set { m_job = value; UpdateView(); } }
        public Session Session { set { m_session = value; } }
        #endregion

        #region Implementation of IUpdatableView

        /// <summary>
        /// The job's price (with its misc charges), paid and due amounts, status and booking, and
        /// what was taken on site; Edit while the job may be changed.
        /// </summary>
        public void UpdateView()
        {
            if (m_job == null || labPrice == null)
                return;
            labPrice.Text = Dalvaria.WasteOnBoard.DataAccess.HtmlPaymentDetailBuilder.TotalOf(m_job).ToString("0.00");
            labAmountPaid.Text = m_job.PayAmountHasPaid.ToString("0.00");
            labAmountDue.Text = Dalvaria.WasteOnBoard.DataAccess.HtmlPaymentDetailBuilder.DueOf(m_job).ToString("0.00");
            labPayStatus.Text = TextConstants.GetText(m_job.PayStatus.ToString());
            labPayMethod.Text = TextConstants.GetText(m_job.PayMethodPrefered.ToString());
            labBookingType.Text = m_job.PaymentReq == "Y" ? TextConstants.GetText("Payment on site") : null;
            amount.Text = m_job.PayAmountOnSite.ToString("0.00");
            paymentMethod.Text = m_job.PayAmountOnSite == 0 ? null : TextConstants.GetText(m_job.PayMethodOnSite.ToString());
            chequeNum.Text = m_job.PayRefOnSite;
            btnEdit.Enabled = m_enabled && m_job.AllowCompleteOrFail;
        }

        #endregion

        #region Implementation of IMayBeDisabled

        public bool Enabled { set { m_enabled = value; UpdateView(); } }
        #endregion
        #region Action

        /// <summary>
        /// Bound to the "OnEdit:" selector connected in the cell's nib.
        /// </summary>
        [Action("OnEdit:")]
        void OnEdit (Foundation.NSObject sender)
        {
            ShowPaymentDetailWindow();
        }

        /// <summary>
        /// The payment screen over the job's screen; its next or cancel closes it.
        /// </summary>
        public void ShowPaymentDetailWindow ()
        {
            var controller = new PaymentDetailsController { Session = m_session, Job = m_job };
            var navigation = new UINavigationController(controller);
            controller.SavingJob += (sender, e) => { navigation.DismissViewController(true, null); UpdateView(); };
            controller.Cancelled += (sender, e) => navigation.DismissViewController(true, null);
            WasteOnBoard.Helper.NavHelper.PresentingJobVC.PresentViewController(navigation, true, null);
        }

        #endregion
        #region XCode Inspectors

        [Outlet]
        UILabel amount { get; set; }

        [Outlet]
        UIButton btnEdit { get; set; }

        [Outlet]
        UILabel chequeNum { get; set; }

        [Outlet]
        UILabel labAmountDue { get; set; }

        [Outlet]
        UILabel labAmountPaid { get; set; }

        [Outlet]
        UILabel labBookingType { get; set; }

        [Outlet]
        UILabel labPayMethod { get; set; }

        [Outlet]
        UILabel labPayStatus { get; set; }

        [Outlet]
        UILabel labPrice { get; set; }

        [Outlet]
        UILabel paymentMethod { get; set; }

        void ReleaseDesignerOutlets()
        {
            amount = chequeNum = labAmountDue = labAmountPaid = labBookingType = labPayMethod = labPayStatus = labPrice = paymentMethod = null;
            btnEdit = null;
        }
        #endregion
    }
    
	/// <summary>
	/// The customer's signature on the job: the name printed and the strokes; Sign opens the pad
	/// over the page of what is paid, and a signature saved goes to the back office.
	/// </summary>
	[Register("SignatureCell")]
	public class SignatureCell : UITableViewCell, MyCardView.IUpdatableView
	{
		/// <summary>
		/// Unlike the other cells, this key is null, so the cell cannot be dequeued by it.
		/// </summary>
		public static readonly NSString Key = null;

		Job m_job;
		Session m_session;

		[Outlet]
		UIButton btnSign { get; set; }

		[Outlet]
		UILabel labPrintName { get; set; }

		[Outlet]
		UILabel labSignature { get; set; }

		[Outlet]
		DrawingView signature { get; set; }

		/// <summary>
		/// Events are wired in the constructor because cells from a nib are created through this
		/// handle constructor; the nib's outlets come after it, so they are wired once they are in.
		/// </summary>
		public SignatureCell(IntPtr handle) : base(handle)
		{
			WireupEvents();
		}

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
			WireupEvents();
		}

		void WireupEvents()
		{    
			if (btnSign != null)
				btnSign.TouchUpInside += (sender, e) => OnCustomerSignatureClicked();
		}

		void ReleaseDesignerOutlets()
		{
			btnSign = null;
			labPrintName = labSignature = null;
			signature = null;
		}

		#region Implementation of IUpdatableView

		public void UpdateView()
		{
			if (m_job == null || btnSign == null)
				return;
			labSignature.Text = TextConstants.GetText(m_job.Signature == null ? "Not signed" : "Signed");
			labPrintName.Text = m_job.SignatureStr;
			signature.OriginalWidth = signature.Frame.Width;
			signature.OriginalHeight = signature.Frame.Height;
			signature.Signature = m_job.Signature;
			btnSign.Enabled = m_job.AllowCompleteOrFail;
		}

		/// <summary>
		/// The pad shows the payment page; saved, the strokes and the name printed go on the job and
		/// the signature is reported.
		/// </summary>
		private void OnCustomerSignatureClicked()
		{
			var controller = new SignatureViewController(TextConstants.GetText("Save"))
			{
				PrintName = m_job.SignatureStr,
				ContentHtmlString = new Dalvaria.WasteOnBoard.DataAccess.HtmlPaymentDetailBuilder().Build(m_job)
			};
			controller.Saved += (sender, e) =>
			{
				m_job.Signature = controller.DrawCanvas.Signature;
				m_job.SignatureStr = string.IsNullOrEmpty(controller.PrintName) ? TextConstants.GetText("Signed") : controller.PrintName;
				m_session.ReportSignature(m_job);
				controller.DismissViewController(true, null);
				UpdateView();
			};
			controller.Cancelled += (sender, e) => controller.DismissViewController(true, null);
			WasteOnBoard.Helper.NavHelper.PresentingJobVC.PresentViewController(controller, true, null);
		}

		#endregion

		#region Properties

		public Job Job { set { m_job = value; UpdateView(); } }

		public Session Session { set { m_session = value; } }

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

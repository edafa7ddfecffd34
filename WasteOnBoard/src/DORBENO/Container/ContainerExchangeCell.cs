/*
 * Drives a nib-backed card cell for entering and registering a container exchange: two fields for
 * the deposited and set-up containers, an exchange button and an error label. Assigning Exchange
 * fills the fields and error label, and every edit writes the text back into the exchange and
 * clears its RejectReason. A tap either accepts the values locally (when InvokeOnsuccess is false)
 * or validates them and registers them through ContainerRegistration with Session. Success calls
 * OnSuccess and locks the card; failure shows the error and retitles the button. Exchange may be
 * assigned before or after AwakeFromNib, because both setup steps skip work until exchange and the
 * outlets exist.
 */
using System;
using System.Text;
using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.DORBENO.Container
{
    [Register("ContainerExchange")]
    public class ContainerExchangeCell : UITableViewCell, ICardItem
    {
        /// <summary>
        /// When false, a tap skips validation and registration. The value is also passed to IsValid
        /// when the error label is built.
        /// </summary>
        bool invokeOnsuccess;
        public bool InvokeOnsuccess
        {
            set
            {
                invokeOnsuccess = value;
            }
        }

        ContainerExchange exchange;
        /// <summary>
        /// The exchange whose containers the card shows and registers.
        /// </summary>
        public ContainerExchange Exchange
        {
            set
            {
                exchange = value;
                SetupTextFields();
                UpdateErrorLabel();
            }
        }

        /// <summary>
        /// The success handler is invoked without a null check, so it must be assigned before the
        /// button is tapped.
        /// </summary>
        Action onSuccess;
        public Action OnSuccess
        {
            set
            {
                onSuccess = value;
            }
        }
        readonly public static NSString Key = new NSString("ContainerExchange");
        readonly public static UINib Nib;

        /// <summary>
        /// Static, so it is shared by every cell. Each AwakeFromNib replaces it with an action
        /// sheet bound to that cell, and OnError runs it once and clears it. Only the first error
        /// after the latest AwakeFromNib shows the sheet.
        /// </summary>
        static Action granted;

        static ContainerExchangeCell()
        {
                // The nib is loaded once per app run, when the type is first used.
                Nib = UINib.FromName("ContainerExchange", NSBundle.MainBundle);
        }

        protected ContainerExchangeCell(IntPtr handle)
            : base(handle)
        {
        }

        /// <summary>
        /// Write-only from outside; the button handler reads it for registration.
        /// </summary>
        public Session Session
        {
            set;
            private get;
        }

        public UIView CardView
        {
            get { return this; }
        }

        public event EventHandler CardItemUpdated;

        public void UpdateView()
        {
            SetupTextFields();
            UpdateErrorLabel();
        }

        [Outlet]
        UIButton btnExchange { get; set; }

        [Outlet]
        UILabel lblError { get; set; }

        [Outlet]
        UITextField txtContainerDeposited { get; set; }

        [Outlet]
        UITextField txtContainerSetUp { get; set; }

        async void BtnExchangeTouchUpInside(object sender, EventArgs e)
        {
            // Local mode stores the typed values and jumps straight to the success state.
            if (!invokeOnsuccess)
            {
                exchange.DepositedContainer = txtContainerDeposited.Text;
                exchange.SetUpContainer = txtContainerSetUp.Text;
                UpdateAfterSuccessFullRegister(true);
                return;
            }

            var containerReg = new ContainerRegistration();
            exchange.DepositedContainer = txtContainerDeposited.Text;
            exchange.SetUpContainer = txtContainerSetUp.Text;

            // The containers are checked here first, then by the back office; a refusal shows its
            // reason and the next tap forces the exchange.
            if (exchange.IsValid(true).Count > 0 || !await containerReg.TryRegisterContainerExchange(Session, exchange))
            {
                OnError();
                // The title follows exchange.Rejected after the attempt: "Force" after a
                // back-office refusal, "Exchange" otherwise.
                btnExchange.SetTitle(TextConstants.GetText(exchange.Rejected ? "Force" : "Exchange"), UIControlState.Normal);
                return;
            }

           UpdateAfterSuccessFullRegister(true);
        }

        /// <summary>
        /// Calls onSuccess first, then makes the card read-only: inputs and button disabled, each
        /// field showing its container type description, button hidden and borders removed. The
        /// argument is not read.
        /// </summary>
        void UpdateAfterSuccessFullRegister(bool successFull)
        {
          
            onSuccess();

            txtContainerDeposited.Enabled = btnExchange.Enabled = txtContainerSetUp.Enabled = false;
           
            // The chained assignment sets both Text and Placeholder; the placeholders are cleared
            // again a few lines below, so only the text stays.
            txtContainerDeposited.Text = txtContainerDeposited.Placeholder = exchange.DepositedContainerType.Description;
            txtContainerSetUp.Text = txtContainerSetUp.Placeholder = exchange.SetupContainerType.Description;

            btnExchange.Hidden = true;
            txtContainerSetUp.Placeholder = txtContainerDeposited.Placeholder = null;
            txtContainerSetUp.BorderStyle = txtContainerDeposited.BorderStyle = UITextBorderStyle.None;
        }

        /// <summary>
        /// Fills the fields from the current exchange and sets accessibility identifiers for UI
        /// automation. It runs again when the exchange is assigned after the nib awoke.
        /// </summary>
        void SetupTextFields()
        {
            // This guard lets it run before the nib outlets are connected or before an exchange is
            // assigned.
            if (exchange == null || txtContainerDeposited == null)
                return;
            txtContainerDeposited.Text = exchange.DepositedContainer;
            txtContainerDeposited.AccessibilityIdentifier = "ContainerDepositedExchange";

            txtContainerSetUp.Text = exchange.SetUpContainer;
            txtContainerSetUp.AccessibilityIdentifier = "ContainerSetUpExchange";

            AccessibilityIdentifier = "ContainerExchangeCell";
        }

        void OnError()
        {
           
            // Shows the shared action sheet only if no earlier error has used it up since the last
            // AwakeFromNib.
            if (granted != null)
            {
                granted();
                granted = null;
            }

            UpdateErrorLabel();
        }

        void UpdateErrorLabel()
        {
            string error = null;
            if (exchange == null || lblError == null)
                return;
            // A rejection is shown as Reason, a space, then RejectDescription; the short-circuit
            // below then skips IsValid, so this text is kept.
            if (exchange.Rejected)
                error = exchange.Reason + " " + exchange.RejectDescription;
            // If the exchange is not rejected, the message is the entry under key 0 of the IsValid
            // result, and no entry hides the label.
            if (exchange.Rejected || exchange.IsValid(invokeOnsuccess).TryGetValue(0, out error))
            {
                string errorMessage = error;
                lblError.Text = errorMessage;
                lblError.BackgroundColor = UIColor.White;
                lblError.Lines = 0;
                lblError.SizeToFit();
                // The label spans the application frame width, and its fitted height gets 15
                // points extra: a 40-point fit becomes 55.
                lblError.Bounds = new CGRect(0, 0, UIScreen.MainScreen.ApplicationFrame.Width, lblError.Bounds.Height + 15);
                lblError.Hidden = false;
            }
            else
                lblError.Hidden = true;
        }

        /// <summary>
        /// Reads exchange through SetupTextFields and UpdateErrorLabel, which skip it while it is not
        /// assigned yet.
        /// </summary>
        public override void AwakeFromNib()
        {
            SetupTextFields();
            btnExchange.SetTitle(Resources.GetString("btn_exchange"), UIControlState.Normal);
            btnExchange.TouchUpInside += BtnExchangeTouchUpInside;
            txtContainerDeposited.EditingChanged += txtContainerDeposited_ValueChanged;
            txtContainerSetUp.EditingChanged += txtContainerSetUp_ValueChanged;

            var blueButtonImage = UIImage.FromFile("Images/button/lb-blue.png");
            var blueButtonSelectedImage = UIImage.FromFile("Images/button/lb-blue-pressed.png");

            // The button images ship with the device build only.
            if (blueButtonImage != null && blueButtonSelectedImage != null)
            {
                // The image stretches with no left cap and a top cap taken from its bottom inset;
                // the pressed image reuses the normal image's inset.
                btnExchange.SetBackgroundImage(blueButtonImage.StretchableImage(0, (int)blueButtonImage.CapInsets.Bottom), UIControlState.Normal);
                btnExchange.SetBackgroundImage(blueButtonSelectedImage.StretchableImage(0, (int)blueButtonImage.CapInsets.Bottom), UIControlState.Selected);
            }
            btnExchange.Layer.CornerRadius = 5;
            btnExchange.Layer.MasksToBounds = true;

            // Replaces the shared handler, so OnError on any cell presents the sheet from this
            // latest cell.
            granted = () =>
                          {
                              UIActionSheet actionSheet = new UIActionSheet(Resources.GetString("invalid_input"));
                              actionSheet.AddButton(Resources.GetString("try_again_button"));
                              actionSheet.ShowFrom(CGRect.Empty, this, false);
                          };

            UpdateErrorLabel();

            Console.WriteLine("pending");
        }

        /// <summary>
        /// Disposes and nulls each outlet that is still set, so repeated calls are harmless.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (btnExchange != null) {
                btnExchange.Dispose ();
                btnExchange = null;
            }
            if (lblError != null) {
                lblError.Dispose ();
                lblError = null;
            }
            if (txtContainerDeposited != null) {
                txtContainerDeposited.Dispose ();
                txtContainerDeposited = null;
            }
            if (txtContainerSetUp != null) {
                txtContainerSetUp.Dispose ();
                txtContainerSetUp = null;
            }
        }

        void txtContainerDeposited_ValueChanged (object sender, EventArgs e)
        {
            // exchange must be assigned before the user can edit, since it is dereferenced here.
            exchange.DepositedContainer = txtContainerDeposited.Text;
            // Any edit drops the stored reject reason before the next tap.
            exchange.RejectReason = null;
        }

        void txtContainerSetUp_ValueChanged (object sender, EventArgs e)
        {
            exchange.SetUpContainer = txtContainerSetUp.Text;
            exchange.RejectReason = null;
        }

    }
}

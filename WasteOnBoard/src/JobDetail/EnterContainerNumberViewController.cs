/*
 * A card loaded from a nib, where the driver types a container number for a delivery or a pickup
 * and submits it to the ContainerRegistrationModel. OK is enabled only while the text is not blank
 * and neither this card's request nor a back-end action begun during it is pending. The model's
 * results for the card's own pickup type show a message; success also locks the field and hides
 * OK. The model's handlers marshal their UI work onto the main thread. ViewDidLoad calls
 * RegisterEvents, and UnRegisterEvents removes those model handlers and the text observer.
 */
using System;
using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.JobDetail
{
    [Register("EnterContainerNumberViewController")]
    public class EnterContainerNumberViewController : UIViewController, ICardItem, ICardViewEvents
    {
        #region Consts

        private static readonly string ConfirmPickup;
        private static readonly string SuccessAddedContainer;
        #endregion

        #region Computed Properties


        [Outlet]
        UIButton btnOK { get; set; }

        [Outlet]
        UILabel lblContainerSequence { get; set; }

        [Outlet]
        UILabel lblErrorMessage { get; set; }

        [Outlet]
        UITextField txtContainerNumber { get; set; }

        static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        /// <summary>
        /// Setting false hides the card.
        /// </summary>
        public bool IsEnabled { set { View.Hidden = !value; } }


        #endregion

        #region Fields

        /// <summary>
        /// Token returned by AddObserver; UnRegisterEvents needs it to remove the observer.
        /// </summary>
        private Foundation.NSObject _textValueChange;
        private readonly int _sequence;
        private readonly ContainerPickupType _pickupType;
        private readonly ContainerRegistrationModel _model;
        /// <summary>
        /// True while a back-end action that started during this card's request is running.
        /// </summary>
        private bool _myBackendActionStarted;
        /// <summary>
        /// True from the OK tap until a matching result arrives; it gates the button and decides
        /// which results the card accepts.
        /// </summary>
        private bool _myActionStarted;
        /// <summary>
        /// True between disappearing and the next appearance; results that arrive in that time are
        /// ignored.
        /// </summary>
        private bool _destroyed;
        #endregion

        #region Constructors

        #endregion

        #region Overrides
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // The nib's outlets are connected by now.
            btnOK.TouchUpInside += BtnOK_TouchUpInside;
            // Passing the text field as the object limits the observer to edits of this field.
            _textValueChange = NSNotificationCenter.DefaultCenter.AddObserver(UITextField.TextFieldTextDidChangeNotification, TextChangedEvent, txtContainerNumber);
            RegisterEvents();
            UpdateView();
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);
            // Cleared so that results are handled again once the card is visible.
            _destroyed = false;
        }

        public override void ViewDidDisappear(bool animated)
        {
            base.ViewDidDisappear(animated);
            _destroyed = true;
        }

        #endregion

        /// <summary>
        /// Enables the submit button based on the container number is long enough
        /// </summary>
        private void UpdateButton()
        {
            // Example: text of "  " is blank, so the button stays disabled.
            btnOK.Enabled = !string.IsNullOrWhiteSpace(txtContainerNumber.Text) && !_myActionStarted && !_myBackendActionStarted;
        }

        /// <summary>
        /// Fires when Text value changed
        /// </summary>
        /// <param name="notification">Notification.</param>
        private void TextChangedEvent(NSNotification notification)
        {
            // Any edit hides the previous result message.
            lblErrorMessage.Hidden = true;
            UpdateButton();
        }

        /// <summary>
        /// The number typed is registered with the back office: delivered, or picked up (typed, so
        /// added to the job's containers).
        /// </summary>
        void BtnOK_TouchUpInside(object sender, EventArgs e)
        {
            // Set before the model call, so a BackEndActionStarted raised during that call counts
            // as this card's request.
            _myActionStarted = true;
            UpdateButton();
            // Pickups go through PickUpContainer; every other type goes through DeliverContainer.
            if (_pickupType == ContainerPickupType.Pickup)
                _model.PickUpContainer(true, true, txtContainerNumber.Text);
            else
                _model.DeliverContainer(txtContainerNumber.Text);
        }

        /// <summary>
        /// Updates the state of the container.
        /// </summary>
        /// <param name="args">Args.</param>
        private void UpdateContainerState(ContainerRegisteredEventArgs args, ContainerPickupType ct)
        {
            // The UI updates run on the main thread, since the handler may be called from another
            // thread.
            InvokeOnMainThread(() =>
            {
                // Drops results of the other pickup type (this handler receives both kinds),
                // results while the card is hidden, and results when this card has nothing
                // pending.
                if (_destroyed || ct != _pickupType || !_myActionStarted)
                    return;
                // Clearing the flag lets UpdateButton enable OK again, unless a success hides it
                // below.
                _myActionStarted = false;
                // Done, a number not taken, or the back office's refusal of the container to set up
                // (delivered) or take on (picked up).
                lblErrorMessage.Text = args.Result ? Dalvaria.WasteOnBoard.Util.EnumDescriptionAttribute.TextOf(ct)
                    : args.ErrorType.HasValue ? Dalvaria.WasteOnBoard.Util.EnumDescriptionAttribute.TextOf(args.ErrorType.Value)
                    : Dalvaria.WasteOnBoard.Util.EnumDescriptionAttribute.TextOf(ct == ContainerPickupType.Pickup ? RejectReason.DepositedContainer : RejectReason.SetupContainer);
                // The message is shown for success and failure alike.
                lblErrorMessage.Hidden = false;
                // Success locks the field; after a failure it stays editable for a retry.
                txtContainerNumber.Enabled = !args.Result;
                UpdateButton();
                // Success hides OK; after a failure it stays visible, enabled when the text is not
                // blank and no back-end action is running.
                btnOK.Hidden = args.Result;
            });
        }

        #region ICardItem implementation

        #endregion

        #region ICardViewEvents implementation

        /// <summary>
        /// Backends the action started.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void BackEndActionStarted(object sender, BackEndActionStartedEventArgs e)
        {
            // Back-end actions that start while this card has no request pending do not disable
            // its button.
            if (!_myActionStarted)
                return;
            _myBackendActionStarted = true;
            InvokeOnMainThread(UpdateButton);
        }

        /// <summary>
        /// Backends the action stopped.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void BackEndActionStopped(object sender, EventArgs e)
        {
            // A stop is ignored when no start was recorded for this card.
            if (!_myBackendActionStarted)
                return;
            _myBackendActionStarted = false;
            InvokeOnMainThread(UpdateButton);
        }

        /// <summary>
        /// Containers the delivered.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void ContainerDelivered(object sender, ContainerRegisteredEventArgs e)
        {
            UpdateContainerState(e, ContainerPickupType.Delivery);
        }

        /// <summary>
        /// Containers the picked up.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void ContainerPickedUp(object sender, ContainerRegisteredEventArgs e)
        {
            UpdateContainerState(e, ContainerPickupType.Pickup);
        }

        /// <summary>
        /// Registers the events.
        /// </summary>
        public void RegisterEvents()
        {
            _model.BackEndActionStarted += BackEndActionStarted;
            _model.BackEndActionStopped += BackEndActionStopped;
            _model.ContainerDelivered += ContainerDelivered;
            _model.ContainerPickedUp += ContainerPickedUp;
        }

        /// <summary>
        /// Unregisters the events.
        /// </summary>
        public void UnRegisterEvents()
        {
            _model.BackEndActionStarted -= BackEndActionStarted;
            _model.BackEndActionStopped -= BackEndActionStopped;
            _model.ContainerDelivered -= ContainerDelivered;
            _model.ContainerPickedUp -= ContainerPickedUp;
            // Nulling the token afterwards makes a second UnRegisterEvents skip the removal.
            if (_textValueChange != null)
                NSNotificationCenter.DefaultCenter.RemoveObserver(_textValueChange);
            _textValueChange = null;
        }




        #endregion
        public event System.EventHandler CardItemUpdated
        {
            add
            {
            }
            remove
            {
            }
        }

        #region ICardItem implementation

        public UIView CardView
        {
            get { return View; }
        }

        #endregion
        /// <summary>
        /// The card's place among the job's containers and the number registered last of its kind.
        /// </summary>
        private void UpdateView()
        {
            lblContainerSequence.Text = _sequence.ToString();
            // Prefills the last number the model recorded for the same type: pickup or delivery.
            txtContainerNumber.Text = _pickupType == ContainerPickupType.Pickup ? _model.OldContainerNumberPickup : _model.OldContainerNumberDelivery;
            lblErrorMessage.Hidden = true;
            UpdateButton();
        }
        #pragma warning disable 169

        /// <summary>
        /// Releases the designer outlets.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            // Each outlet is checked, disposed and nulled, so a second call does nothing.
            if (btnOK != null) {
                btnOK.Dispose();
                btnOK = null;
            }
            if (lblContainerSequence != null) {
                lblContainerSequence.Dispose();
                lblContainerSequence = null;
            }
            if (lblErrorMessage != null) {
                lblErrorMessage.Dispose();
                lblErrorMessage = null;
            }
            if (txtContainerNumber != null) {
                txtContainerNumber.Dispose();
                txtContainerNumber = null;
            }
        }
        #pragma warning restore 169

        /// <summary>
        /// The nib is chosen by idiom: "EnterContainerNumberPhone" on a phone, otherwise
        /// "EnterContainerNumber". The outlets are usable only from ViewDidLoad on.
        /// </summary>
        public EnterContainerNumberViewController(int sequence, ContainerPickupType pickupType,
            ContainerRegistrationModel model, Session session)
            : base(UserInterfaceIdiomIsPhone ? "EnterContainerNumberPhone" : "EnterContainerNumber", null)
        {
            _sequence = sequence;
            _pickupType = pickupType;
            _model = model;
        }
    }
}

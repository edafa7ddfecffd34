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

        /// <summary>
        /// Both message strings are static readonly with no initializer shown, so they are null
        /// unless set elsewhere in the class.
        /// </summary>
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
        /// Setting true hides the view, so the name reads opposite to its effect: IsEnabled = true
        /// makes the card invisible.
        /// </summary>
        public bool IsEnabled { set { View.Hidden = value; } }


        #endregion

        #region Fields

        /// <summary>
        /// Holds the notification observer token; it has to be removed when the view goes away or
        /// the callback can outlive the card.
        /// </summary>
        private Foundation.NSObject _textValueChange;
        private readonly int _sequence;
        private readonly ContainerPickupType _pickupType;
        private readonly ContainerRegistrationModel _model;
        /// <summary>
        /// These flags keep backend-started and locally started actions apart, so a stop event is
        /// applied only to work this card started.
        /// </summary>
        private bool _myBackendActionStarted;
        private bool _myActionStarted;
        /// <summary>
        /// Marks a card that has been torn down, so late callbacks can be ignored.
        /// </summary>
        private bool _destroyed;
        #endregion

        #region Constructors

        #endregion

        #region Overrides
        public override void ViewDidLoad()
        {
        }

        public override void ViewDidAppear(bool animated)
        {
        }

        public override void ViewDidDisappear(bool animated)
        {
        }

        #endregion

        /// <summary>
        /// Enables the submit button based on the container number is long enough
        /// </summary>
        private void UpdateButton()
        {
        }

        /// <summary>
        /// Fires when Text value changed
        /// </summary>
        /// <param name="notification">Notification.</param>
        private void TextChangedEvent(NSNotification notification)
        {
        }

        void BtnOK_TouchUpInside(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Updates the state of the container.
        /// </summary>
        /// <param name="args">Args.</param>
        private void UpdateContainerState(ContainerRegisteredEventArgs args, ContainerPickupType ct)
        {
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
        }

        /// <summary>
        /// Backends the action stopped.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void BackEndActionStopped(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Containers the delivered.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void ContainerDelivered(object sender, ContainerRegisteredEventArgs e)
        {
        }

        /// <summary>
        /// Containers the picked up.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void ContainerPickedUp(object sender, ContainerRegisteredEventArgs e)
        {
        }

        /// <summary>
        /// Registers the events.
        /// </summary>
        public void RegisterEvents()
        {
        }

        /// <summary>
        /// Unregisters the events.
        /// </summary>
        public void UnRegisterEvents()
        {
        }




        #endregion
        /// <summary>
        /// Subscribing here has no effect, so CardItemUpdated never fires.
        /// </summary>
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
        private void UpdateView()
        {
        }
        #pragma warning disable 169

        /// <summary>
        /// Releases the designer outlets.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
        }
        #pragma warning restore 169

        /// <summary>
        /// The session argument is not stored; like the other cards, the nib is chosen by device
        /// idiom, and the pad nib has no suffix.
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

/*
 * A card for one container. It shows the order number, the container number, three menu strings
 * and a picked-up mark, and has a button that asks the model to pick the container up. The model's
 * events arrive only after RegisterEvents, and events for other containers are ignored. Two flags
 * keep the button disabled while this card's own request or the backend action it started is
 * running. Each UpdateView resizes the view and raises CardItemUpdated.
 */
using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.JobDetail
{
    [Register("PickupContainerViewController")]
    public class ContainerViewController : UIViewController, ICardItem, ICardViewEvents
    {
        private readonly int _orderNumber;
        private readonly Container _container;
        private readonly ContainerRegistrationModel _model;
        /// <summary>
        /// Set only when a backend action starts while this card's own request is pending.
        /// </summary>
        private bool _myBackendActionStarted;
        /// <summary>
        /// True from the pick-up tap until an event for this container arrives.
        /// </summary>
        private bool _myActionStarted;

        /// <summary>
        /// The nib name depends on whether the device is a phone or a pad.
        /// </summary>
        public ContainerViewController(int orderNumber, Container container, ContainerRegistrationModel model, Session session)
            : base(UserInterfaceIdiomIsPhone ? "PickupContainerViewController_iPhone" : "PickupContainerViewController_iPad", null)
        {
            _orderNumber = orderNumber;
            _container = container;
            _model = model;
            // The button starts enabled, subject to the two flags.
            IsEnabled = true;
        }

        private static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        /// <summary>
        /// Takes effect on the next UpdateView.
        /// </summary>
        public bool IsEnabled { private get; set; }

        #region View
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            btnPickUp.TouchUpInside += BtnPickUp_TouchUpInside;
            UpdateView();
        }
        #endregion

        #region EventHandler
        private void BtnPickUp_TouchUpInside(object sender, EventArgs e)
        {
            _myActionStarted = true;
            // The button is disabled at once, so a second tap cannot send another request before
            // the model answers.
            btnPickUp.Enabled = false;
            _model.PickUpContainer(false, true, _container.ContainerNumber);
        }

        private void ContainerDelivered(object sender, ContainerRegisteredEventArgs e)
        {
            // A delivery event sets the pickup type to Delivery, which hides the picked-up mark.
            UpdateContainerState(e, ContainerPickupType.Delivery);
        }

        private void ContainerPickedUp(object sender, ContainerRegisteredEventArgs e)
        {
            UpdateContainerState(e, ContainerPickupType.Pickup);
        }

        /// <summary>
        /// Model events can arrive off the main thread, so all UI work is sent to the main thread.
        /// Every card receives every container event, so the container number check keeps only the event
        /// for this card's own container.
        /// </summary>
        private void UpdateContainerState(ContainerRegisteredEventArgs e, ContainerPickupType ct)
        {
            InvokeOnMainThread(() =>
            {
                if (e.ContainerNumber != _container.ContainerNumber)
                    return;
                // Clearing the flag lets UpdateView enable the button again.
                _myActionStarted = false;
                _container.PickupType = ct;
                UpdateView();
            });
        }

        /// <summary>
        /// Ignored unless this card started the request, so backend work for other cards does not
        /// disable this button.
        /// </summary>
        private void BackEndActionStarted(object sender, BackEndActionStartedEventArgs e)
        {
            if (!_myActionStarted)
                return;
            _myBackendActionStarted = true;
            InvokeOnMainThread(UpdateView);
        }

        /// <summary>
        /// Only the card that marked the action as its own re-enables itself when it stops.
        /// </summary>
        private void BackEndActionStopped(object sender, EventArgs e)
        {
            if (!_myBackendActionStarted)
                return;
            _myBackendActionStarted = false;
            InvokeOnMainThread(UpdateView);
        }
        #endregion

        #region ICardItem
        public UIView CardView
        {
            get { return View; }
        }

        public event EventHandler CardItemUpdated;
        #endregion

        #region ICardViewEvents
        /// <summary>
        /// Handlers are added without removing them first, so each call must be paired with one
        /// UnRegisterEvents.
        /// </summary>
        public void RegisterEvents()
        {
            _model.ContainerDelivered += ContainerDelivered;
            _model.ContainerPickedUp += ContainerPickedUp;
            _model.BackEndActionStarted += BackEndActionStarted;
            _model.BackEndActionStopped += BackEndActionStopped;
        }

        public void UnRegisterEvents()
        {
            _model.ContainerDelivered -= ContainerDelivered;
            _model.ContainerPickedUp -= ContainerPickedUp;
            _model.BackEndActionStarted -= BackEndActionStarted;
            _model.BackEndActionStopped -= BackEndActionStopped;
        }
        #endregion

        /// <summary>
        /// The picked-up mark shows only for Pickup. The button is enabled only when IsEnabled is
        /// true and neither flag is set.
        /// </summary>
        private void UpdateView()
        {
            lblSequenceNumber.Text = _orderNumber.ToString();
            lblContainerNumber.Text = _container.ContainerNumber;
            lblMenuString1.Text = _container.MenuString1;
            lblMenuString2.Text = _container.MenuString2;
            lblMenuString3.Text = _container.MenuString3;
            imgPickedUp.Hidden = _container.PickupType != ContainerPickupType.Pickup;
            btnPickUp.Enabled = IsEnabled && !_myActionStarted && !_myBackendActionStarted;
            ResizeView();
        }

        /// <summary>
        /// After the view is fitted to its content, listeners are told the card may have changed
        /// size.
        /// </summary>
        private void ResizeView()
        {
            View.SizeToFit();
            if (CardItemUpdated != null)
                CardItemUpdated(this, EventArgs.Empty);
        }

        [Outlet]
        UIButton btnPickUp { get; set; }

        [Outlet]
        UIImageView imgPickedUp { get; set; }

        [Outlet]
        UILabel lblContainerNumber { get; set; }

        [Outlet]
        UILabel lblMenuString1 { get; set; }

        [Outlet]
        UILabel lblMenuString2 { get; set; }

        [Outlet]
        UILabel lblMenuString3 { get; set; }

        [Outlet]
        UILabel lblSequenceNumber { get; set; }

        /// <summary>
        /// Disposes each connected outlet and clears its reference.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (btnPickUp != null) {
                btnPickUp.Dispose();
                btnPickUp = null;
            }

            if (imgPickedUp != null) {
                imgPickedUp.Dispose();
                imgPickedUp = null;
            }

            if (lblContainerNumber != null) {
                lblContainerNumber.Dispose();
                lblContainerNumber = null;
            }

            if (lblMenuString1 != null) {
                lblMenuString1.Dispose();
                lblMenuString1 = null;
            }

            if (lblMenuString2 != null) {
                lblMenuString2.Dispose();
                lblMenuString2 = null;
            }

            if (lblMenuString3 != null) {
                lblMenuString3.Dispose();
                lblMenuString3 = null;
            }

            if (lblSequenceNumber != null) {
                lblSequenceNumber.Dispose();
                lblSequenceNumber = null;
            }
        }
    }
}

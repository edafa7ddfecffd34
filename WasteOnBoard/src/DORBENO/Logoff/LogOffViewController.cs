/*
 * The vehicle log-off screen. A scroll view holds a stack of cards: the odometer reading, the
 * kilometres at truck close, and then either a VIR confirmation cell (with the full tracker
 * feature) or an uploader card that opens the inspection. Each odometer change is stored and
 * checked against the session's start odometer, which enables or disables the Log off button.
 * Pressing Log off finishes the run with the reading and logs the machine off. Then, on the main
 * thread, it posts the delete-collect and delete-log-off notifications and logs the session out of
 * the settings.
 */
using System;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Features;
using WasteOnBoard.UIViewControllers;
using WasteOnBoard.DORBENO.CKControllers;
using WasteOnBoard.DORBENO.VIR;

namespace WasteOnBoard.DORBENO.Logoff
{
	[Register("CKSideBarLogOffController")]
	public partial class LogOffViewController : UICardsViewController
	{
		/// <summary>
		/// The last reading reported by the odometer card's ValueChanged. It stays null until the
		/// first change, and in that case StartLogOff is called with 0.
		/// </summary>
		private int? _odometer;
        private VIR.OdoMeter _odoMeterView;
        private VIR.ConfirmBasicVirCell _confirmVir;
        private VIR.VIRViewController _virViewController;
		private readonly Session _session;
		/// <summary>
		/// Sized to the screen when created; the stack view is added to it in ViewDidLoad, not
		/// here.
		/// </summary>
		private readonly UIScrollView _mainScrollView = new UIScrollView(UIScreen.MainScreen.Bounds);
		private readonly UIStackView _mainStackView = new UIStackView();

		public LogOffViewController(Session session)
		{
			_session = session;
			TabBarItem.Title = Resources.GetString(Resources.Ids.VehicleUsageRecordLogOffController.VehicleDetails);

            _odoMeterView = VIR.OdoMeter.CreateCardContraint(_mainScrollView, this, session.HasFeature(Features.VirBasicFullTracker), "VirOdometer");
			_odoMeterView.ValueChanged += (sender, e) => 
			{
				_odometer = ((VIR.OdoMeter)sender).Odometer;
				UpdateView();
			};
			_mainStackView.AddArrangedSubview(_odoMeterView);

			var kmCloseWasteTruck = new VIR.KmCloseWasteTruck(session);
            kmCloseWasteTruck.TranslatesAutoresizingMaskIntoConstraints = false;
            _mainStackView.AddArrangedSubview(kmCloseWasteTruck);

            // The km card has a fixed height of 120 points, and the stack leaves 16 points after
            // it.
            NSLayoutConstraint.Create(kmCloseWasteTruck, NSLayoutAttribute.Height, NSLayoutRelation.Equal, null,
			    NSLayoutAttribute.NoAttribute, 1, 120)
			    .Active = true;

            _mainStackView.SetCustomSpacing(16, kmCloseWasteTruck);


			if (session.HasFeature(Features.VirBasicFullTracker))
            {
                
                _confirmVir = VIR.ConfirmBasicVirCell.Nib.Instantiate(null, null)[0] as VIR.ConfirmBasicVirCell;
				_confirmVir.TranslatesAutoresizingMaskIntoConstraints = false;

                _mainStackView.AddArrangedSubview(_confirmVir);

                _confirmVir.ConstrainLayoutToSize(new CGSize(_mainScrollView.Frame.Width, 180));

				NSLayoutConstraint.Create(_confirmVir, NSLayoutAttribute.Height, NSLayoutRelation.Equal, null,
                    NSLayoutAttribute.NoAttribute, 1, 200)
				.Active = true;

                _mainStackView.SetCustomSpacing(32, _confirmVir);
            }

            // Odometer may have already been entered by the VIR module, pick this up here
			if (session.VirReport != null && session.VirCompleted)
			{
                _odoMeterView.Odometer = session.VirReport.OdoMeter;
			    _odoMeterView.UpdateUiControls();
			}

			// Without the full tracker, an uploader card leads to the vehicle inspection instead.
			if (!session.HasFeature(Features.VirBasicFullTracker))
			{
                var uploader = new VIR.UIUploaderCardCell(session);
                uploader.Upload += delegate
                {
                    // The inspection saved gives its odometer reading to the odometer card.
                    var authController = _virViewController = new VIR.VIRViewController(session.VirReport, session, true);
                    authController.OnSave = odo => { _odoMeterView.Odometer = odo; _odoMeterView.UpdateUiControls(); };

                    NavigationController.PushViewController(authController, false);
                };
				uploader.TranslatesAutoresizingMaskIntoConstraints = false;

				_mainStackView.AddArrangedSubview(uploader);

				uploader.ConstrainLayoutToSize(new CGSize(_mainScrollView.Frame.Width, 120));

				NSLayoutConstraint.Create(uploader, NSLayoutAttribute.Height, NSLayoutRelation.Equal, null,
					NSLayoutAttribute.NoAttribute, 1, 120)
					.Active = true;

				uploader.UpdateView();

			}
		}

        public Session Session
        {
            set
            {
                var factory = new UINavigationBarFactory(value);
                // Needs NavigationController to be set, so assign Session only after this
                // controller is in a navigation stack.
                factory.SetNavigationBarBackStyle(NavigationController.NavigationBar);
            }
        }

        /// <summary>
        /// The cards are stacked in the scroll view; the right button logs off with the reading.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            _mainScrollView.AddSubview(_mainStackView);
            View.AddSubview(_mainScrollView);
            NavigationItem.RightBarButtonItem = new UIBarButtonItem(TextConstants.GetText("Log off"), UIBarButtonItemStyle.Done, (sender, e) => StartLogOff(_odometer ?? 0));
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);
            UpdateView();
            // Runs after UpdateView, so every appearance leaves Log off disabled until the
            // odometer card reports a new value.
            UpdateNavigation(false);
            // One observer for the delete-progress notification, added at the first appearance.
            if (_deleteViewProgressObserver == null)
                _deleteViewProgressObserver = NSNotificationCenter.DefaultCenter.AddObserver(ControllerEvents.Events.DeleteViewProgress, ReleaseLogOffController);
        }

        private NSObject _deleteViewProgressObserver;

        private void UpdateView()
        {
            // A reading below the start odometer blocks logging off. With a start of 12000, an
            // entry of 11990 gives false and 12000 or more gives true. An empty card counts as 0.
            int currentOdo = _odoMeterView.Odometer ?? 0;
            int previousOdo = _session.StartOdometer;

            if (_confirmVir != null)
                _confirmVir.IsValid = currentOdo >= previousOdo;

            // The button is changed only once a reading has come from the card, so the disabled
            // state set in ViewDidAppear holds until then.
            if (_odometer != null)
                UpdateNavigation(currentOdo >= previousOdo);
        }

        private void UpdateNavigation(bool enabled)
		{
            var rightButton = NavigationItem.RightBarButtonItem;
            // Assumes ViewDidLoad has already put the right bar button in place.
            rightButton.Enabled = enabled;
		}

		/// <summary>
		/// async void, so a failure in Logoff is not seen by any caller. The run ends with the
		/// reading before the session logs off.
		/// </summary>
		private async void StartLogOff(int odoMeter)
		{
			// FinishRun runs before the await, on the calling thread; the notifications below run
			// only after LogoffAsync completes.
			_session.FinishRun(odoMeter);
			await DORBENOMachine.LogoffAsync(_session.VirCompleted);

			InvokeOnMainThread(()=> 
			{
				//tabbar and its childviewcontroller will be released.
				//release observer hold for logoffcontroller
				NSNotificationCenter.DefaultCenter.PostNotificationName(ControllerEvents.Events.DeleteCollect, new NSString(Guid.NewGuid().ToString()));
				NSNotificationCenter.DefaultCenter.PostNotificationName(ControllerEvents.Events.DeleteLogOff, new NSString(Guid.NewGuid().ToString()));
				ReleaseDesignerOutlets();

				// Logout comes last, after the notification observers have run.
				ApplicationContext.Current.Settings.Logout(_session);
			});
		}

		/// <summary>
		/// The screens in progress are deleted: this one is dismissed and leaves the navigation.
		/// </summary>
		private void ReleaseLogOffController(NSNotification notification)
		{
			if (PresentedViewController != null)
				DismissViewController(false, null);
			// Pops only when this screen is on top, so a pushed inspection screen above it leaves
			// the stack untouched.
			if (NavigationController != null && NavigationController.TopViewController == this)
				NavigationController.PopViewController(false);
		}

		#region IBouputlets

		private void ReleaseDesignerOutlets ()
		{
		}

		#endregion
	}
}

using System;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.DriversTeam;
using Dalvaria.WasteOnBoard.Model.Fleet;
using UIKit;

namespace WasteOnBoard.Helper
{
    /// <summary>
    /// A screen with the keyboard bar shown while the keyboard is up.
    /// </summary>
    public class VehicleDetailsController : UIViewController
    {
        public UIView Keyboard { get; } = new UIView { Hidden = true };

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            View.AddSubview(Keyboard);
        }
    }

    /// <summary>
    /// The vehicle details of the inspection: driver, vehicle, transport class and the km and hour
    /// meter readings, with buttons to close, open the checklist, open the event delta and finish.
    /// </summary>
    public class VehicleDetailsController2 : VehicleDetailsController
    {
        readonly Action _close, _done, _eventDelta;

        public VehicleDetailsController2(Action close, Action done, Action eventDelta)
        {
            _close = close;
            _done = done;
            _eventDelta = eventDelta;
            KmReadingLabel.EditingChanged += (s, e) => TextChanged?.Invoke(this, e);
            HourMeterReadingLabel.EditingChanged += (s, e) => TextChanged?.Invoke(this, e);
        }

        public Session Session { get; set; }
        public Popup Popup { get; set; }
        public Driver Driver { get; set; }
        public Truck Vehicle { get; set; }
        public List<Driver> EndorsedDrivers { get; set; }
        public int EmployeeId { get; set; }

        public bool ViewMustBeFilled { get; set; }
        public bool NeedDriver { get; set; }
        public bool NeedVehicle { get; set; }
        public bool UserMustEnterPassword { get; set; }

        public UITextField KmReadingLabel { get; } = new UITextField();
        public UITextField HourMeterReadingLabel { get; } = new UITextField();
        public UITextField DriverTxt { get; } = new UITextField();
        public UITextField VehicleTxt { get; } = new UITextField();
        public UILabel TransportClassCodeLbl { get; } = new UILabel();

        public event EventHandler TextChanged;
        public event EventHandler ShowCheckList;

        /// <summary>
        /// The driver button: the driver field takes the chosen driver's name, or is opened for typing when none is chosen.
        /// </summary>
        public void DriverBtnClick(object sender, EventArgs e)
        {
            if (Driver != null)
                DriverTxt.Text = Driver.Name;
            else
                DriverTxt.Enabled = true;
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            View.AddSubviews(DriverTxt, VehicleTxt, TransportClassCodeLbl, KmReadingLabel, HourMeterReadingLabel);
            View.AddSubviews(Button("Close", _close), Button("Checklist", () => ShowCheckList?.Invoke(this, EventArgs.Empty)),
                Button("Events", _eventDelta), Button("Done", Done));
        }

        /// <summary>
        /// Finishes unless a field that must be filled is empty.
        /// </summary>
        void Done()
        {
            if ((ViewMustBeFilled || NeedVehicle) && string.IsNullOrEmpty(VehicleTxt.Text) || NeedDriver && string.IsNullOrEmpty(DriverTxt.Text))
            {
                AppDelegateCommon.SharedInstance.ShowAlert("Vehicle details", "Please fill in the driver and the vehicle.", "OK");
                return;
            }
            _done();
        }

        static UIButton Button(string title, Action action)
        {
            var button = new UIButton(UIButtonType.System);
            button.SetTitle(title, UIControlState.Normal);
            button.TouchUpInside += (s, e) => action();
            return button;
        }
    }
}

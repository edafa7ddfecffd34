using System;
using UIKit;

namespace WasteOnBoard.Home
{
	/// <summary>
	/// The screen where the driver confirms the odometer reading (km) before logging off; it also
	/// tells whether a reading is out of range.
	/// </summary>
	public class ConfirmInputViewController : UIViewController
	{
		public const int OdometerMIN = 0;

		UITextField m_txtKm;

		public int OdometerMAX { get; set; } = 9999999;

		/// <summary>
		/// The driver confirms the kilometres at log off (manual odometer).
		/// </summary>
		public bool ConfirmInputViewController_KM
		{
			get { return Dalvaria.WasteOnBoard.Model.Device.Configuration.EnableManualOdometer; }
		}

		public int ConfirmedKM { get; private set; }

		public Action ConfirmAndContinue { get; set; }

		public Action CancelAndReturn { get; set; }

		public bool IsOdoInValid(int odometer)
		{
			return odometer < OdometerMIN || odometer > OdometerMAX;
		}

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();
			this.Title = "Odometer";
			m_txtKm = new UITextField { Placeholder = "km", KeyboardType = UIKeyboardType.NumberPad };
			this.View.AddSubview(m_txtKm);
			this.NavigationItem.LeftBarButtonItem = new UIBarButtonItem("Cancel", UIBarButtonItemStyle.Plain, (s, e) => CancelAndReturn?.Invoke());
			this.NavigationItem.RightBarButtonItem = new UIBarButtonItem("Confirm", UIBarButtonItemStyle.Done, HandleConfirm);
		}

		/// <summary>
		/// A reading that is not a number or out of range is refused; else it is kept and the
		/// log off goes on.
		/// </summary>
		void HandleConfirm(object sender, EventArgs e)
		{
			int km;
			if (!int.TryParse(m_txtKm.Text, out km) || IsOdoInValid(km)) {
				AlertDialogPresenter.ShowMessage(null, string.Format("Odo reading should be from {0} to {1}.", OdometerMIN, OdometerMAX));
				return;
			}
			ConfirmedKM = km;
			ConfirmAndContinue?.Invoke();
		}
	}
}

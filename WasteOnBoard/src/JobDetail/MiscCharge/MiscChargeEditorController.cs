using System;

using Foundation;
using UIKit;
using CoreGraphics;
using Dalvaria.WasteOnBoard.Model.MiscCharge;



namespace WasteOnBoard.JobDetail.MiscCharge
{
	[Register ("MiscChargeEditorController")]
	public class MiscChargeEditorController : UIViewController
	{
		MiscChargeItem data;

		UIStepper stepper_Quantity;
		UITextField txt_Description;
		UITextField txt_Quantity;
		UITextField txt_UnitPrice;



		public MiscChargeEditorController ()
		{
		}

		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();
			
			// Release any cached data, images, etc that aren't in use.
		}

		/// <summary>
		/// A new charge starts at one; a charge handed in shows its description.
		/// </summary>
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			Title = TextConstants.GetText ("Misc charge");
			NavigationItem.LeftBarButtonItem = new UIBarButtonItem (UIBarButtonSystemItem.Cancel, OnCancelClicked);
			NavigationItem.RightBarButtonItem = new UIBarButtonItem (UIBarButtonSystemItem.Save, OnSaveClicked);
			stepper_Quantity.MinimumValue = 1;
			stepper_Quantity.Value = 1;
			txt_Quantity.Text = "1";
			if (data != null)
				txt_Description.Text = data.Description;
		}



		[Outlet]
		UIStepper stepperQuantity {
			set {
				this.stepper_Quantity = value;
				// Storyboard loading sets each outlet once per view load; each set subscribes this
				// handler, so it is not re-subscribed unless the outlet is set again.
				this.stepper_Quantity.ValueChanged += new EventHandler(OnStepperQuantityValueChanged);
			}
		}
		[Outlet]
		UITextField txtDescription {
			set { this.txt_Description = value; }
		}
		[Outlet]
		UITextField txtQuantity {
			set {
				this.txt_Quantity = value;
				this.txt_Quantity.EditingChanged += new EventHandler(OnTxtQuantityChanged);
			}
		}
		[Outlet]
		UITextField txtUnitPrice {
			set { this.txt_UnitPrice = value; }
		}

		void ReleaseDesignerOutlets()
		{
			if (stepper_Quantity != null)
			{
				// Detaching is by the delegate's target and method, so this removes the handler
				// added in the setter.
				stepper_Quantity.ValueChanged -= new EventHandler(OnStepperQuantityValueChanged);
				this.stepper_Quantity = null;
			}
			if (txt_Description != null)
				this.txt_Description = null;
			if (txt_Quantity != null)
			{
				this.txt_Quantity.EditingChanged -= new EventHandler(OnTxtQuantityChanged);
				this.txt_Quantity = null;
			}
			if (txt_UnitPrice != null)
				this.txt_UnitPrice = null;
		}



		void OnStepperQuantityValueChanged(object sender, EventArgs e)
		{
			// The stepper can fire before the text outlet is wired or after it is released; the
			// guard skips the update then.
			if (txt_Quantity != null)
				txt_Quantity.Text = stepper_Quantity.Value.ToString();
		}

		/// <summary>
		/// A quantity typed moves the stepper with it.
		/// </summary>
		void OnTxtQuantityChanged(object sender, EventArgs e)
		{
			int quantity;
			if (stepper_Quantity != null && int.TryParse(txt_Quantity.Text, out quantity))
				stepper_Quantity.Value = quantity;
		}



		/// <summary>
		/// The description, unit price and quantity go into the charge handed in, and Saved is
		/// raised; without a description, or with a price or quantity that is not a number, the
		/// form says what is wrong.
		/// </summary>
		void OnSaveClicked (object sender, EventArgs e)
		{
			float unitPrice;
			int quantity;
			if (string.IsNullOrWhiteSpace (txt_Description.Text)
				|| !float.TryParse (txt_UnitPrice.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out unitPrice)
				|| !int.TryParse (txt_Quantity.Text, out quantity) || quantity < 1) {
				AppDelegateCommon.SharedInstance.ShowAlert (Title, TextConstants.GetText ("Please enter a description, a unit price and a quantity."), TextConstants.GetText ("OK"));
				return;
			}
			if (data == null)
				data = new MiscChargeItem ();
			data.Description = txt_Description.Text.Trim ();
			data.UnitPrice = unitPrice;
			data.Quantity = quantity;
			Saved?.Invoke (this, EventArgs.Empty);
		}

		/// <summary>
		/// Write-only: the caller hands in the charge to edit, and the controller keeps the
		/// reference given.
		/// </summary>
		public MiscChargeItem Data {
			set {
				data = value;
			}
		}

		void OnCancelClicked(object sender, EventArgs e)
		{
			Cancelled?.Invoke (this, EventArgs.Empty);
		}

		public event EventHandler Cancelled;

		public event EventHandler Saved;
	}
}

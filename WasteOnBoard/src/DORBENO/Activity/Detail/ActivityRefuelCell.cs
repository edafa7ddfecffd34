/*
 * Shows and edits one refuelling activity in a table cell. Seven controls map to entries of the
 * activity's ActivityEntity by fixed keys 1 to 7. After the nib loads, edits are written straight
 * back to RefuellingActivity. UpdateView copies entry values into the controls, and EnableView
 * switches the controls by each entry's lock flag. Control updates run on the main thread, and
 * RefuellingActivity must be set before UpdateView's queued work, EnableView or any edit runs.
 */
namespace WasteOnBoard.DORBENO.Activity.Detail
{
	using System;
	using System.Diagnostics;
	using Foundation;
	using UIKit;
	using Dalvaria.WasteOnBoard.Util;

	using Dalvaria.WasteOnBoard.UILib.MyCardView;
	using Dalvaria.WasteOnBoard.Model.Activity;
	using CoreGraphics;


	[Register ("ActivityRefuelCell")]
	public class ActivityRefuelCell : UITableViewCell, IUpdatableView
	{
		/// <summary>
		/// Reuse identifier and nib name for registering and dequeuing this cell; the static
		/// constructor loads the nib from the main bundle.
		/// </summary>
		public static readonly NSString Key = new NSString ("ActivityRefuelCell");
		public static readonly UINib Nib;
		
		static ActivityRefuelCell ()
		{
			Nib = UINib.FromName ("ActivityRefuelCell", NSBundle.MainBundle);
		}

		public ActivityRefuelCell (IntPtr handle) : base (handle)
		{ 

			
		}
		
		public RefuellingActivity RefuellingActivity { private get; set; }
		
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			
			// SetupTextFields inserts the two segments that UpdateView later selects from, so it
			// comes first.
			SetupTextFields ();
			
			UpdateView ();
		}
		
		public void EnableView (bool enable)
		{
		
			ThreadMarshaller.InvokeOnMainThread (() => {
				

				// Enabling keeps a control off while its entry IsLocked; with entry 3 locked,
				// textPrice stays off while the others turn on. Only keys present in
				// ActivityEntity are visited, so a control whose key is missing keeps its state,
				// and keys outside 1 to 7 are ignored.
				System.Action enabled = () => {
					
					// Text fields
					foreach (var key in this.RefuellingActivity.ActivityEntity.Keys) {
						var ef = this.RefuellingActivity.ActivityEntity [key];
					
						// Tag is equal to _entity.Id;
						switch (key) {
						
						case 1:
							this.textLiters.Enabled = !ef.IsLocked;
							break;
						case 2:
							this.textPayment.Enabled = !ef.IsLocked;
							break;
						case 3:
							this.textPrice.Enabled = !ef.IsLocked;
							break;
						case 4:
							this.textVendor.Enabled = !ef.IsLocked;
							break;
						case 5:
							this.textAdBlueLiters.Enabled = !ef.IsLocked;
							break;
						case 6:
							this.textFuelType.Enabled = !ef.IsLocked;
							break;
						case 7:
							this.segFillingDegeree.Enabled = !ef.IsLocked;
							break;
						default:
							break;
					
						}
					
					}
					
					
				};
				
				// Disabling turns off every control whose key is present, whatever its lock flag.
				System.Action disabled = () => {
					
					//	Text fields
					foreach (var key in this.RefuellingActivity.ActivityEntity.Keys) {
						var ef = this.RefuellingActivity.ActivityEntity [key];
					
						// Tag is equal to _entity.Id;
						switch (key) {
						
						case 1:
							this.textLiters.Enabled = false;
							break;
						case 2:
							this.textPayment.Enabled = false;
							break;
						case 3:
							this.textPrice.Enabled = false;
							break;
						case 4:
							this.textVendor.Enabled = false;
							break;
						case 5:
							this.textAdBlueLiters.Enabled = false;
							break;
						case 6:
							this.textFuelType.Enabled = false;
							break;
						case 7:
							this.segFillingDegeree.Enabled = false;
							break;
						default:
							break;
					
						}
					
					}
					
					
				};
				
				if (enable) {
				
					this.Selected = true;
					enabled ();
				
				} else {
						
					this.Selected = false;
					disabled ();
				}
			});
		}
		
		public void CleanView ()
		{
		}
		
		public void UpdateView ()
		{
			
			ThreadMarshaller.InvokeOnMainThread (() => {
				
				#region Textfield
				
				// The body is queued for a later pass of the main run loop, so entry values are
				// read when it runs, not when UpdateView is called.
				CoreFoundation.DispatchQueue.MainQueue.DispatchAsync (() => {
					// Setup common attributes for all text fields.
					
					foreach (var key in this.RefuellingActivity.ActivityEntity.Keys) {
						var ef = this.RefuellingActivity.ActivityEntity [key];
						
						// Tag is equal to _entity.Id;
						switch (key) {
							
						case 1:
							this.textLiters.Text = ef.Value;
							break;
						case 2:
							this.textPayment.Text = ef.Value;
							break;
						case 3:
							this.textPrice.Text = ef.Value;
							break;
						case 4:
							this.textVendor.Text = ef.Value;
							break;
						case 5:
							this.textAdBlueLiters.Text = ef.Value;
							break;
						case 6:
							this.textFuelType.Text = ef.Value;
							break;
						case 7:
							// A null choice clears the selection with -1; otherwise the enum's
							// integer value is the segment index, so 1 selects "Completely".
							this.segFillingDegeree.SelectedSegment = (ef.ChoosenEnityEnum == null) ? -1 : (int)ef.ChoosenEnityEnum;
							break;
						default:
							break;
							
						}
						
					}
				
				
					
				});
				
				#endregion
				
				
			});
			
		}
		
		public event EventHandler CardItemUpdated;
		
		public UIView CardView {
			get { return this; }
		}
		
		/// <summary>
		/// What is typed goes to the activity (a number that does not read stays as it was); the
		/// filling degree's segments are partly (0) and completely (1).
		/// </summary>
		void SetupTextFields ()
		{
			// float.TryParse follows the current culture, so whether "12,5" or "12.5" reads as
			// twelve and a half depends on the device's number format.
			textLiters.EditingChanged += (s, e) => { float v; if (float.TryParse (textLiters.Text, out v)) RefuellingActivity.Liters = v; };
			textAdBlueLiters.EditingChanged += (s, e) => { float v; if (float.TryParse (textAdBlueLiters.Text, out v)) RefuellingActivity.AdBlueLitres = v; };
			textPrice.EditingChanged += (s, e) => { float v; if (float.TryParse (textPrice.Text, out v)) RefuellingActivity.Cost = v; };
			textPayment.EditingChanged += (s, e) => RefuellingActivity.PaymentMethod = textPayment.Text;
			textVendor.EditingChanged += (s, e) => RefuellingActivity.Vendor = textVendor.Text;
			textFuelType.EditingChanged += (s, e) => RefuellingActivity.FuelType = textFuelType.Text;
			segFillingDegeree.InsertSegment ("Partly", 0, false);
			segFillingDegeree.InsertSegment ("Completely", 1, false);
			// Only segment 1 counts as a complete fill; segment 0 or no selection (-1) stores
			// false.
			segFillingDegeree.ValueChanged += (s, e) => RefuellingActivity.FilledComplete = segFillingDegeree.SelectedSegment == 1;
		}

		[Outlet]
		UISegmentedControl segFillingDegeree { get; set; }

		[Outlet]
		UITextField textAdBlueLiters { get; set; }

		[Outlet]
		UITextField textFuelType { get; set; }

		[Outlet]
		UITextField textLiters { get; set; }

		[Outlet]
		UITextField textPayment { get; set; }

		[Outlet]
		UITextField textPrice { get; set; }

		[Outlet]
		UITextField textVendor { get; set; }
	}
}

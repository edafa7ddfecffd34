namespace WasteOnBoard.DORBENO.Cards
{
	using System;
	using Foundation;
	using UIKit;
	using Dalvaria.WasteOnBoard.UILib.MyCardView;

	[Register ("SimpleButtonCell")]
	public class SimpleButtonCell : UITableViewCell, IUpdatableView
	{
		public static readonly NSString Key = new NSString ("SimpleButtonCell");
		public static readonly UINib Nib;
		
		/// <summary>
		/// Grey used for the disabled state; the instance field below holds the lighter enabled
		/// colour.
		/// </summary>
		static readonly UIColor DefaultBackGroundColor = UIColor.FromRGB (96, 96, 96);

		UIColor _defaultBackGroundColor = UIColor.FromRGB (200, 200, 200);
		UIColor _buttonBackColor;
		int _defaultCornerRadius = 0;
		bool _isDefaultEnabled = true;
		bool _hiddenButton;
		Action _action;
		static SimpleButtonCell ()
		{
			Nib = UINib.FromName ("SimpleButtonCell", NSBundle.MainBundle);
		}

		public SimpleButtonCell (IntPtr handle) : base (handle)
		{
			
		}

		public SimpleButtonCell ()
		{
		}

		public Dalvaria.WasteOnBoard.Model.Session Session { get; set; }

		/// <summary>The button's frame in the card's superview, or the card's own frame while no button is connected.</summary>
		public CoreGraphics.CGRect ButtonFrame {
			get { return btn != null ? btn.ConvertRectToView (btn.Bounds, Superview) : Frame; }
		}

		/// <summary>Taps reach the card only while it is enabled.</summary>
		public void EnableCell (bool enable)
		{
			UserInteractionEnabled = enable;
			ButtonEnabled = enable;
		}
		
		
		[Outlet]
		UIButton btn { get; set; }
		
		void ReleaseDesignerOutlets ()
		{
			
		}
		public string ButtonTitle {
			set {
				// Need to hack this new way to make it work.
				if (btn != null) {
					btn.SetTitle (value, UIControlState.Normal) ;
				} 
			}
		}
		
		public UIColor ButtonForeColor {
			set {
				// Need to hack this new way to make it work.
				if (btn != null) {
					btn.SetTitleColor (value, UIControlState.Normal) ;
				}
			}
		}
		
		public UIColor ButtonBackColor {
			set {
				// Need to hack this new way to make it work.
				if (btn != null) {
					this.btn.BackgroundColor = value;
				} 
			}
		}
		
		public int ButtonCornerRadius {
			set {
				// Need to hack this new way to make it work.
				if (btn != null) {
					// The given value is ignored; the radius is always 6.
					this.btn.Layer.CornerRadius = 6f;
				}
			}
		}




		public bool ButtonEnabled {
			set {
				if (btn == null)
					return;
				// Enabling is done through user interaction, not UIControl.Enabled, so the button
				// never shows the system disabled look.
				btn.UserInteractionEnabled = value;
				if (value) {
					btn.BackgroundColor = _defaultBackGroundColor;
				} else {
					btn.BackgroundColor = DefaultBackGroundColor;
				}


			}
		}

		#region IUpdatableView 

		public void UpdateView ()
		{
		}

		#endregion
		public void HideButton (bool enabled)
		{
			if (btn != null)
				btn.Hidden = enabled;
			// The flag is stored even when the outlet is missing.
			_hiddenButton = enabled;
		}

		/// <summary>
		/// Removing before adding keeps exactly one subscription however often the handler is
		/// replaced; btn must already be connected.
		/// </summary>
		public void UpdateButtonHandler (Action action)
		{
			_action = action;
			// TouchDownRepeat fires only on repeated taps, not on a single tap.
			btn.TouchDownRepeat -= ButtonHandler;
			btn.TouchDownRepeat += ButtonHandler;
			
		}
		private void ButtonHandler (object sender, EventArgs e)
		{
			if (_action != null) {
				_action ();
			}
		}
		public void EnableButton (bool enable)
		{

			
			InvokeOnMainThread (() => {
				// update button color
				System.Action enabled = () => {
					// Falls back to the disabled grey if the enabled colour was cleared.
					if (_defaultBackGroundColor == null)
						_defaultBackGroundColor = DefaultBackGroundColor;

					// ButtonEnabled below overwrites this background again with its own colour.
					ButtonBackColor = _defaultBackGroundColor;

					// enable user interaction
					ButtonEnabled = true;
				};

				System.Action disabled = () => {
					btn.BackgroundColor = DefaultBackGroundColor;

					ButtonEnabled = false;
				};

				if (enable) {
					enabled ();
				} else {
					disabled ();
				}
			});

			
		}

	}
}

/*
 * Shows a text in a label inside a table cell and sizes the label to fit it. The Content and
 * TextColor setters apply their values on the main thread and keep them, so ResizeCell measures
 * the last content given. AwakeFromNib marks the cell selected, makes a single tap clear that, and
 * sizes the label once.
 */
namespace WasteOnBoard.DORBENO.Cards
{
	using System;
	using Foundation;
	using UIKit;
	using Dalvaria.WasteOnBoard.UILib.MyCardView;


	[Register ("SimpleTextCell")]
	public class SimpleTextCell : UITableViewCell, IUpdatableView
	{
		private static readonly UIColor DefaultTextColor = UIColor.Black;
		private static readonly UIColor DefaultBackGround = UIColor.White;

		public static readonly NSString Key = new NSString ("SimpleTextCell");
		public static readonly UINib Nib;

		string _content;
		UIColor _textColor;

		static SimpleTextCell ()
		{
			Nib = UINib.FromName ("SimpleTextCell", NSBundle.MainBundle);
			
		}
		

		
		public SimpleTextCell (IntPtr handle) : base (handle)
		{
		
		}
		
		
		/// <summary>
		/// Write-only; the label gets the value only if the outlet is connected, but the value is
		/// stored either way.
		/// </summary>
		public string Content {
			set {
                InvokeOnMainThread(() =>
                {
                    if (lblContent != null)
                        lblContent.Text = value;

                    // saving it for the style
                    _content = value;
                });
			}
		}
		

		public UIColor TextColor {
			set {
                InvokeOnMainThread(() =>
                {
                    if (lblContent != null)
                        lblContent.TextColor = value;

                    // saving it for the style
                    _textColor = value;
                });
			}
		}
		

		
		public void ResizeCell ()
		{
			// Get the actual size required for the text at the width of the label
			var expectedSize = lblContent.StringSize (_content ?? string.Empty, lblContent.Font, lblContent.Frame.Width, UILineBreakMode.WordWrap);

			// The padding is added to both measured sides: text measuring 200 by 40 points gives a
			// label frame of 215 by 55 at the cell's origin. A null content is measured as an
			// empty string.
			var padding = 15;
			
			// Enable the cell border
			BackgroundColor = UIColor.FromRGB (220, 220, 220);
			
			// Adjust the content bounds to match the string sizes
			lblContent.Frame = new CoreGraphics.CGRect (0, 0, (int)expectedSize.Width + padding, (int)expectedSize.Height + padding);
			
			this.SetNeedsDisplay ();


		}
		
		
		#region IUpdatableView implementation
		
		public void UpdateView ()
		{
			
			
		}
		
		#endregion
		
		public override void AwakeFromNib ()
		{
			
			
			
			InvokeOnMainThread (() => {

            Selected = true;

				// One finger and one tap; the handler only sets Selected back to false.
				UITapGestureRecognizer tapRecognizer = new UITapGestureRecognizer();
				tapRecognizer.NumberOfTapsRequired = 1;
				tapRecognizer.NumberOfTouchesRequired = 1;
				
				System.Action<UITapGestureRecognizer> taphandler = (gesture) => {
					Selected = false;
				};
				
				tapRecognizer.AddTarget (() => {
					taphandler (tapRecognizer);
				});
				
				AddGestureRecognizer (tapRecognizer);
				
				
				// assign Cell height
				ResizeCell ();
			});
			
			
		}
		


		[Outlet]
		UILabel lblContent { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}

/*
 * Provides a full-screen, half-transparent overlay with a spinner and a message, plus a controller
 * whose view is that overlay, built when the view loads from the message stored at that time.
 */
using System;
using UIKit;
using CoreGraphics;

namespace Dalvaria.WasteOnBoard.UILib
{
	public class LoadingOverlayController : UIViewController
	{
		private string m_loadingMessage;
		
		public LoadingOverlayController(string message):base(null,null)
		{
			m_loadingMessage=message;
		}

		public override void LoadView()
		{
			base.LoadView();
			View = new LoadingOverlay(UIScreen.MainScreen.Bounds, m_loadingMessage);
		}

		/// <summary>
		/// Only affects an overlay built after this is set, because LoadView reads the message
		/// once.
		/// </summary>
		public string LoadingMessage
		{
			set
			{
				m_loadingMessage = value;
			}
		}
	}
	
	public class LoadingOverlay : UIView
	{	
		UIActivityIndicatorView activitySpinner;
		UILabel loadingLabel;
		public LoadingOverlay (CGRect frame, string message) : base (frame)
		{
			UIColor c=UIColor.LightTextColor;
			// Keeps the RGB of the light text color but sets alpha to 0.5, so the content behind
			// shows through.
			c.GetRGBA(out nfloat r, out nfloat g, out nfloat b, out nfloat a);
			BackgroundColor = UIColor.FromRGBA(r, g, b, 0.5f);
			UserInteractionEnabled = true;
			AutoresizingMask = UIViewAutoresizing.FlexibleDimensions;
			// The spinner is centered in Bounds, and the label below starts at half the frame
			// height and is 30 points tall, so the text sits just under the spinner's center.
			ShowActivitySpinner();

			// Loading Label
			loadingLabel = new UILabel (new CoreGraphics.CGRect (Frame.X, Frame.Height * 0.5f, Frame.Width, 30f)) {
				BackgroundColor = UIColor.Clear,
				TextColor = UIColor.Black,
				Text = message,
				TextAlignment = UITextAlignment.Center
			};
			this.Add (loadingLabel);
		}

		private void ShowActivitySpinner()
		{
			// Activity spinner
			activitySpinner = new UIActivityIndicatorView (UIActivityIndicatorViewStyle.Gray){			
				Center = new CoreGraphics.CGPoint (Bounds.GetMidX(), Bounds.GetMidY()),
			};

			Add (activitySpinner);
			activitySpinner.StartAnimating ();			
		}

		public void Hide()
		{
			activitySpinner.Hidden = true;
			loadingLabel.Hidden = true;
		}
	}
}

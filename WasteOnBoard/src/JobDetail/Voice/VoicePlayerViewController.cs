/*
 * Loads the VoicePlayer nib and adds no behaviour of its own; the lifecycle overrides only call
 * the base.
 */
using Dalvaria.WasteOnBoard.Model;

using Foundation;
using UIKit;

namespace WasteOnBoard.JobDetail.Voice
{
	[Register("VoicePlayerViewController")]
	public class VoicePlayerViewController : UIViewController
	{
		/// <summary>
		/// Nib name passed to the base constructor.
		/// </summary>
		const string ViewName = "VoicePlayer";
		
		public VoicePlayerViewController ()
			:base (ViewName, null)
		{
		}

		#region View lifecycle

		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();
		}
		
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
		}
		
		public override void ViewDidUnload ()
		{
			base.ViewDidUnload ();
		}
		
		#endregion
	}
}

// Stands in for Xamarin.iOS UIKit members used by the DORBENO home screen: the idle timer switch.
// Nothing is drawn.
namespace UIKit
{
	public partial class UIApplication
	{
		/// <summary>True keeps the screen from locking; the stand-in keeps what is set.</summary>
		public bool IdleTimerDisabled { get; set; }
	}
}

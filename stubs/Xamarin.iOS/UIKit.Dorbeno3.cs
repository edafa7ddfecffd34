// Stand-in for Xamarin.iOS: the UIKit members the DORBENO card screens call (rotation callbacks).
// The device is not rotated here: a rotation callback runs only when a caller calls it.
namespace UIKit
{
	public enum UIInterfaceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeRight = 3, LandscapeLeft = 4 }

	public partial class UIViewController
	{
		public virtual void WillAnimateRotation(UIInterfaceOrientation toInterfaceOrientation, double duration) { }
	}
}

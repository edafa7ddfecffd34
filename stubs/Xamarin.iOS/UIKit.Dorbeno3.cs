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

namespace UIKit
{
	public partial class UINib
	{
		/// <summary>Loads the nib (see NSBundle.LoadNib) and returns its top-level objects.</summary>
		public Foundation.NSObject[] Instantiate(Foundation.NSObject ownerOrNil, Foundation.NSDictionary optionsOrNil)
		{
			var objects = (Bundle ?? Foundation.NSBundle.MainBundle).LoadNib(Name, ownerOrNil, optionsOrNil);
			var result = new Foundation.NSObject[(int)objects.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = objects.GetItem<Foundation.NSObject>((nuint)i);
			return result;
		}
	}
}

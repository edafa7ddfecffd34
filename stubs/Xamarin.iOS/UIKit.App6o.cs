// Stand-in for UIKit (Xamarin.iOS): the members the map screen (002 Map/MapViewController) calls
// that the other stand-in files lack. Nothing is drawn; properties keep what is set.
namespace UIKit
{
	public partial class UIViewController
	{
		/// <summary>Set by SetNeedsFocusUpdate: the focus is to be updated at the next chance.</summary>
		public bool NeedsFocusUpdate { get; private set; }

		public void SetNeedsFocusUpdate() => NeedsFocusUpdate = true;
	}
}

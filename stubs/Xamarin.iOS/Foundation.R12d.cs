// Stand-in for Xamarin.iOS Foundation: removing an observer by notification name, as the job
// detail screen does.
namespace Foundation
{
	public partial class NSNotificationCenter
	{
		public void RemoveObserver(NSObject observer, NSString aName, NSObject anObject) => RemoveObserver(observer);
	}
}

// Stand-in for Foundation (Xamarin.iOS): the notification post without user info the log-off screen sends.
namespace Foundation
{
	public partial class NSNotificationCenter
	{
		public void PostNotificationName(string aName, NSObject anObject) => PostNotificationName(aName, anObject, null);
	}
}

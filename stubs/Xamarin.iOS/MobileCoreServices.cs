// Stand-in for Xamarin.iOS: MobileCoreServices' uniform type identifiers.

namespace MobileCoreServices
{
	public static partial class UTType
	{
		public const string Image = "public.image";
	}
}

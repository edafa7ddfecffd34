// Stand-in for Xamarin.iOS: the CoreLocation members the app's map screens (002) call.
namespace CoreLocation
{
	/// <summary>Distances in metres.</summary>
	public static partial class CLLocationDistance
	{
		/// <summary>The largest distance there is.</summary>
		public static readonly double MaxDistance = double.MaxValue;
	}
}

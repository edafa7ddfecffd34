using CoreLocation;
using MapKit;

namespace WasteOnBoard.RouteDetail
{
	/// <summary>
	/// Map pin of a business (a waste processor) at its coordinate, with its name as title.
	/// </summary>
	public class BusinessPinAnnotation : MKAnnotation
	{
		private readonly string _title;

		public BusinessPinAnnotation(double latitude, double longitude, string title)
		{
			_title = title;
			SetCoordinate(new CLLocationCoordinate2D(latitude, longitude));
		}

		public override string Title => _title;
	}
}

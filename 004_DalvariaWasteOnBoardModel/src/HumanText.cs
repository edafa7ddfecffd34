using Utility.Logging;

namespace Dalvaria.WasteOnBoard.Model
{
	public static class HumanText
	{
		/// <summary>
		/// Copies the placemark fields into the job location and rebuilds the display address;
		/// job.Location must not be null.
		/// </summary>
		public static void UpdateJobAddressUsingPlacemark(Job job, MapKit.MKPlacemark placemark)
		{
			job.Location.StreetNumber = placemark.SubThoroughfare;
			job.Location.Street = placemark.Thoroughfare;
			job.Location.Suburb = placemark.Locality;
			job.Location.State = placemark.AdministrativeArea;
			job.Location.Postcode = placemark.PostalCode;
			job.Location.CountryCode = placemark.CountryCode;
			job.Location.Description = placemark.Name;

			job.Address = job.Location.ToDisplayString(PrintLocation.One);
		}

	}
}

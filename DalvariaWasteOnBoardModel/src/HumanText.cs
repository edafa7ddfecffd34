
namespace Dalvaria.WasteOnBoard.Model
{
	public static class HumanText
	{
		/// <summary>
		/// Copies the placemark fields into the job's address fields and rebuilds the first
		/// address line from the street number and street.
		/// </summary>
		public static void UpdateJobAddressUsingPlacemark(Job job, MapKit.MKPlacemark placemark)
		{
			job.AddNum1 = placemark.SubThoroughfare;
			job.AddStreet = placemark.Thoroughfare;
			job.CustCity = placemark.Locality;
			job.CustState = placemark.AdministrativeArea;
			job.CustZip = placemark.PostalCode;
			job.CustAddressSiteName = placemark.Name;

			job.CustAddress1 = (placemark.SubThoroughfare + " " + placemark.Thoroughfare).Trim();
		}

	}
}

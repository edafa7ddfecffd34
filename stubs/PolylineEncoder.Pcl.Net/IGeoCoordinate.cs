// Stand-in for the PolylineEncoder.Pcl.Net library (not served for net48): the coordinate
// interface that route legs and steps carry and that the app's own coordinate types implement.
namespace PolylineEncoder.Pcl.Net.Models
{
	/// <summary>
	/// A point given by latitude and longitude in degrees.
	/// </summary>
	public interface IGeoCoordinate
	{
		double Latitude { get; }

		double Longitude { get; }
	}
}

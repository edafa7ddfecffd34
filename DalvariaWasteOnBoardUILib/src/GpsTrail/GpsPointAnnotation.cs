/*
 * Wraps one GPS track point as a map pin whose title is the point's recorded time.
 */
using CoreLocation;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using MapKit;

namespace Dalvaria.WasteOnBoard.UILib.GpsTrail
{
	public partial class GpsPointAnnotation : MKAnnotation
	{
		private GpsPoint m_data;
		
		public GpsPointAnnotation(GpsPoint data)
		{
			m_data = data;
		}

		/// <summary>
		/// The constructor only stores the point, and the pin gets its coordinate from this setter,
		/// so callers also set Data, as GpsTrailOverlay does.
		/// </summary>
		public GpsPoint Data
		{
			set{
				m_data = value;
				SetCoordinate(new CLLocationCoordinate2D(m_data.Location.Latitude, m_data.Location.Longitude));
			}
		}

		#region Overridden properties and methods

		public override void SetCoordinate (CLLocationCoordinate2D value)
		{
			base.SetCoordinate (value);			
		}

		public override string Title {
			get {
				return m_data!=null?m_data.Location.Time.ToString():null;
			}
		}

		public override string Subtitle {
			get {
				return null;
			}
		}

		#endregion		
	}
}

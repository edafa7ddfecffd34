using Dalvaria.WasteOnBoard.Model.Location;

namespace Dalvaria.WasteOnBoard.Model.GpsTrack
{
	///<summary>
	///Describes a GPS event point in the Dalvaria database.
	///Each GPS point is a recorded event on the truck. Each point will have a 
	///date/time, it's co-ordinate (a longitude and latitude), and an activity type. 
	///The activity type will indicate what is actually happening on the truck at that moment.
	///There are a great number of activity types from complete physical movement to planned activity. <br /> <br />
	///GpsPoints are the "building blocks" of a GPS Route. These block can be grouped togeather
	///in different ways to allow rolling up of data that would otherwise be very difficult to obtain.
	///The building can be grouped to produce activities, jobs and legs.
	///</summary>
	public class GpsPoint
	{
		public string TruckNum;

		/// <summary>
		/// The raw activity string; setting Activity also changes ActivityType for the codes it
		/// knows.
		/// </summary>
		string m_activity;

		CollectingType m_collecting;

		public LocationData Location;


		/// <summary>
		/// Either 1 or 0, so that sums across points give the number of stops.
		/// </summary>
		public int Stops; // count of stopped points, if it is stopped. 1 or 0

		/// <summary>
		/// For example, a 20 second stop is 0.333333.
		/// </summary>
		public float StopTimeInMinute; //unit in minute. 0.333333 for 20 second

		public int Lifts; // 1 or 0
		public float Distance;

		public float DistanceToNextInKm;
		public bool CenterLineAvailable;
		public double CenterLineLongitude;
		public double CenterLineLatitude;
		/// <summary>
		/// Set by DouglasPeucker; points marked this way are skipped when turn instructions are
		/// generated.
		/// </summary>
		internal bool IsRemoved;

		public bool IsStreetIntersection;
		public bool IsSelected;

		//reference to the group object which this gps point is belonging to
		public PointGroup Group;

		public ActivityType ActivityType;

		/// <summary>
		/// Position of the point in its track.
		/// </summary>
		public int Index;

		/// <summary>
		/// Heading towards the next point; null until a next point is known.
		/// </summary>
		public double? Direction;

		public GpsPoint()
		{
		}

		public string Activity
		{
			set
			{
				m_activity = value;

				// Activity codes not listed here leave ActivityType as it was.
				switch (m_activity)
				{
					case TrackActivity.DisposalStop:
						ActivityType = ActivityType.Tip;
						break;

					case TrackActivity.JobPointAtStop:
					case TrackActivity.JobPointInTransit:
					case TrackActivity.Emptying:
					case TrackActivity.JobEnd:
					case TrackActivity.JobStart:
						ActivityType = ActivityType.Job;
						break;

					case TrackActivity.TruckDown:
						ActivityType = ActivityType.Unknown;
						break;
				}
			}
		}

		/// <summary>
		/// Setting this replaces any ActivityType set through Activity, so whichever is assigned
		/// last wins.
		/// </summary>
		public CollectingType CollectingPoint
		{
			set
			{
				m_collecting = value;

				switch (m_collecting)
				{
					case CollectingType.Collecting:
						ActivityType = ActivityType.Job;
						break;

					case CollectingType.Dumping:
						ActivityType = ActivityType.Tip;
						break;

					default:
						ActivityType = ActivityType.Unknown;
						break;
				}
			}
		}

		/// <summary>
		/// Takes the new location of a location update, recorded under the given activity.
		/// </summary>
		public void UpdateWith(LocationUpdatedEventAgrs e, string activity)
		{
			Location = e.NewLocation;
			Activity = activity;
		}

		static char[] _separator = { ',' };
	}
}

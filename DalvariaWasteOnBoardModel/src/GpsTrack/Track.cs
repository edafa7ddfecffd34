using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.GpsTrack
{
	///<summary>
	///Describes a GPS Route. A GPS Route is a logged track of the driver's activities and physical locality during a working day.<br />
	///GPS Routes are divided into logical abstraction groups - activities, jobs and legs. This is to make maintenance of the GpsRoute easier when
	///displaying and formatting the information, making analysis and results easier to present and debug.<br />
	///A GPS Route may be in one of several Statuses.
	///	Live : the route is still being collected and new points add to the route<br />
	///	Paused : the route has been stopped. <br />
	///	Completed : the route is complete (no more travel is possible for that route)<br />
	///	Simulated : the GpsTrack was generated or sourced from a DB Route ("Backtracking" or an external source)<br />
	///	The basic GPS points make up the route. A number of points together make up a Leg. 
	///</summary>
	[Serializable]
	public partial class TrackInfo : IComparable
	{
		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		string id;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		string previewImageUrl;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		bool markedAsDeleted;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		bool finished;

		[NonSerialized, XmlIgnore]
		public Track TrackData;

		public string DataPath;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		string routeName;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		string sessionKey;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		int jobCount;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		bool alternativePath;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		string driverId;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		string driverName;
		
		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		string deviceId;
		
		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		bool starred;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		string description;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		int legIndex;

		DateTime endTime;

		DateTime startTime;

		public TrackInfo()
		{
		}

		/// <summary>
		/// A new track of the session, started at the given time on the route being driven.
		/// </summary>
		public TrackInfo(Session session, DateTime time)
		{
			id = Guid.NewGuid().ToString("N");
			sessionKey = session.Key;
			routeName = session.CurrentRoute == null ? null : session.CurrentRoute.DisplayName;
			StartTime = time;
		}

		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public string PreviewImageUrl
		{
			set { previewImageUrl = value; }
		}

		public bool MarkedAsDeleted
		{
			set { markedAsDeleted = value; }
		}



		public bool Finished
		{
			set { finished = value; }
		}



		///<value>
		///The real route run date of this GPS route
		///</value>
		public DateTime RouteRunDate
		{
			set { }
		}


		public string RouteName
		{
			get { return routeName; }
			set { routeName = value; }
		}

		/// <summary>
		/// The job the track was recorded for.
		/// </summary>
		public string JobId { get; set; }

		public int JobCount
		{
			set { jobCount = value; }
		}

		public string SessionKey
		{
			get { return sessionKey; }
			set { sessionKey = value; }
		}

		public bool AlternativePath
		{
			set { alternativePath = value; }
		}

		public string DriverId
		{
			set { driverId = value; }
		}

		public string DriverName
		{
			set { driverName = value; }
		}

		public string DeviceId
		{
			set { deviceId = value; }
		}

		public bool Starred
		{
			get
			{
				return starred;
			}
			set
			{
				starred = value;
			}
		}

		public string Description
		{
			set { description = value; }
		}

		public DateTime StartTime
		{
			get { return startTime; }
			set { startTime = value; }
		}

		public int LegIndex
		{
			get { return legIndex; }
			set { legIndex = value; }
		}

		public event EventHandler EndTimeChanged;

		[System.Runtime.Serialization.OnDeserialized]
		void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			if (TrackData != null)
			{
				TrackData.Info = this;
			}
		}

		/// <summary>
		/// Tracks are ordered by the time they ended.
		/// </summary>
		public int CompareTo(object obj)
		{
			var other = obj as TrackInfo;
			if (other == null)
				return 1;

			return endTime.CompareTo(other.endTime);
		}

		///<value>
		///End time of this GPS route
		///</value>
		public DateTime EndTime
		{
			get { return endTime; }
			set
			{
				endTime = value;
				EventHandler handler = EndTimeChanged;
				if (handler != null)
				{
					handler(this, EventArgs.Empty);
				}
			}
		}
	}

	public class TrackStats
	{
		public DateTime StartDate;
		public DateTime EndDate;
	}

	public partial class Track : IComparable
	{
		readonly object _syncroot;

		public const string CurrentRouteBread = "crb";
		
		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		bool starred;

		public Track()
		{
			_syncroot = new object();
			_points = new List<GpsPoint>();
			m_importantPoints = new List<ImportantPoint>();
			m_turns = new List<TurnPoint>();
			m_optimizedTurns = new List<TurnPoint>();
		}

		public Track(TrackInfo info)
			: this()
		{
			trackInfo = info;
			info.TrackData = this;
		}

		/// <summary>
		/// The saved tracks of the device's track manager, each with its info.
		/// </summary>
		public static List<Track> List()
		{
			var manager = Device.GpsTrackManager;
			manager.LoadTrackList();
			return manager.TrackInfoList.ConvertAll(info => info.TrackData ?? (info.TrackData = new Track(info)));
		}

		/// <summary>
		/// The track is saved as it changes, as a listed track is.
		/// </summary>
		public bool AutoSave { get; set; }

		///<summary>
		///Replace the breadcrumbs of the current route with the points of an encoded polyline
		///</summary>
		public void AddBreadcrumbsToRoute(string encodedString)
		{
			if (string.IsNullOrEmpty(encodedString))
				return;

			RemoveCurrentRouteBreadCrumbs();

			TrackEncoder trackEncoder = new TrackEncoder();
			List<GpsPoint> breadcrumbs = trackEncoder.DecodePoints(encodedString);
			if (breadcrumbs == null || breadcrumbs.Count == 0)
				return;

			foreach (var breadcrumb in breadcrumbs)
				breadcrumb.TruckNum = CurrentRouteBread;

			AppendData(breadcrumbs);
		}

		///<summary>
		///Remove the breadcrumbs of the current route
		///</summary>
		public void RemoveCurrentRouteBreadCrumbs()
		{
			_points.RemoveAll(p => p.TruckNum == CurrentRouteBread);
		}

		ReplayStatus _status;
		///<summary>
		///Replay status of this GPS route
		///None: no idea
		///Replaying: one is replaying this GPS route
		///Recording: one is recording this GPS route
		///Paused: the recording or reploaying is paused for some reason
		///</summary>
		public ReplayStatus Status
		{
			set
			{
				_status = value;
				OnStatusChanged();
			}
		}

		public event EventHandler StatusChanged;

		void OnStatusChanged()
		{
			var handler = StatusChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private TrackInfo trackInfo;

		public TrackInfo Info
		{
			get { return trackInfo; }
			internal set { trackInfo = value; }
		}

		List<GpsPoint> _points;

		///<summary>
		///Holding all points of this GPS route
		///</summary>
		public List<GpsPoint> Points
		{
			get { return _points; }
			set { _points = value; }
		}

		///<summary>
		///The time span of this GPS route: from the first to the last point; an empty route gives unset dates
		///</summary>
		public TrackStats GetStats()
		{
			var stats = new TrackStats();
			if (_points.Count > 0)
			{
				stats.StartDate = _points[0].Location.Time;
				stats.EndDate = _points[_points.Count - 1].Location.Time;
			}
			return stats;
		}

		///<summary>
		///Seconds between two points when the track is played back: the recorded time span over
		///the gaps between its points; 0 for fewer than two points
		///</summary>
		public double TrackPlaybackPtIntervalSec
		{
			get
			{
				if (_points == null || _points.Count < 2)
					return 0;
				var stats = GetStats();
				return (stats.EndDate - stats.StartDate).TotalSeconds / (_points.Count - 1);
			}
		}

		///<summary>
		///The points where a turn instruction is given
		///</summary>
		public List<GpsPoint> InstructionEvents
		{
			get { return _points.FindAll(p => p.IsStreetIntersection); }
		}

		int m_rawPointCount;

		///<summary>
		///The count of raw GPS points before simplification
		///</summary>
		public int RawPointCount
		{
			get { return m_rawPointCount; }
		}

		LocationData m_northWest;

		///<summary>
		///The left top corner of this GPS route bounding box
		///</summary>
		public LocationData NorthWest
		{
			get { return m_northWest; }
		}

		LocationData m_southEast;

		///<summary>
		///The right bottom corner of this GPS route bounding box
		///</summary>
		public LocationData SouthEast
		{
			get { return m_southEast; }
		}

		void UpdateBoundingBox()
		{
			this.m_northWest = new LocationData(double.MinValue, double.MaxValue);
			this.m_southEast = new LocationData(double.MaxValue, double.MinValue);
			foreach (GpsPoint p in this.Points)
			{
				if (p.Location.Latitude > m_northWest.Latitude)
					m_northWest.Latitude = p.Location.Latitude;

				if (p.Location.Latitude < m_southEast.Latitude)
					m_southEast.Latitude = p.Location.Latitude;

				if (p.Location.Longitude < m_northWest.Longitude)
					m_northWest.Longitude = p.Location.Longitude;

				if (p.Location.Longitude > m_southEast.Longitude)
					m_southEast.Longitude = p.Location.Longitude;

			}
		}

		void UpdateBoundingBox(int startIndex, int endIndex)
		{
			for (int index = startIndex; index < endIndex; index++)
			{
				GpsPoint gpsPoint = this.Points[index];
				UpdateBoundingBox(gpsPoint);
			}
		}

		void UpdateBoundingBox(GpsPoint newPoint)
		{
			if (m_northWest == null)
            {
				m_northWest = new LocationData(double.MinValue, double.MaxValue);
				m_southEast = new LocationData(double.MaxValue, double.MinValue); 
			}

			if (newPoint.Location.Latitude > m_northWest.Latitude)
				m_northWest.Latitude = newPoint.Location.Latitude;

			if (newPoint.Location.Latitude < m_southEast.Latitude)
				m_southEast.Latitude = newPoint.Location.Latitude;

			if (newPoint.Location.Longitude < m_northWest.Longitude)
				m_northWest.Longitude = newPoint.Location.Longitude;

			if (newPoint.Location.Longitude > m_southEast.Longitude)
				m_southEast.Longitude = newPoint.Location.Longitude;
		}

		void RemoveDataFile()
		{
			if (Info != null && Info.DataPath != null && System.IO.File.Exists(DataFileName))
				System.IO.File.Delete(DataFileName);
		}

		public void ClearData()
		{
			RemoveDataFile();
			_points.Clear();
		}

		///<summary>
		///Write this GPS route's points to its data file, as LoadData reads them back
		///</summary>
		public void SaveData()
		{
			System.IO.Directory.CreateDirectory(Info.DataPath);
			System.IO.File.WriteAllText(DataFileName, new TrackEncoder().EncodePoints(_points));
		}

		///<summary>
		///File name of file holding this GPS route data
		///</summary>
		public string DataFileName
		{
			get { return System.IO.Path.Combine(Info.DataPath, DefaultDataFileName); }
		}

		///<summary>
		///The file name for logged points not simplified
		///</summary>
		public static readonly string DefaultDataFileName = "RawDataFile.ered";

		///<summary>
		///True if this GPS route data is loaded
		///</summary>
		public bool DataLoaded { get; private set; }

		///<summary>
		///Begin to load this GPS route data from file into memory
		///</summary>
		public event EventHandler LoadDataStarted;

		///<summary>
		///End loading this GPS route data from file into memory
		///</summary>
		public event EventHandler LoadDataFinished;

		///<summary>
		///Load this GPS route data from file into memory
		///</summary>
		public void LoadData()
		{
			TrackEncoder trackEncoder = new TrackEncoder();
			_points.Clear();

			GC.Collect();

			m_groups = null;

			if (this.LoadDataStarted != null)
				LoadDataStarted(this, EventArgs.Empty);

			try
			{
				_points = trackEncoder.DecodePoints(System.IO.File.ReadAllText(DataFileName));
			}
			catch (Exception exc)
			{
				Logger.Error(this.GetType().Name, exc);
			}

			if (this.LoadDataFinished != null)
				LoadDataFinished(this, EventArgs.Empty);

			GC.Collect();

            m_rawPointCount = Points.Count;

			// Each point heads for the next one, as the recorder sets it.
			for (int i = 0; i + 1 < _points.Count; i++)
				_points[i].Direction = _points[i].Location.DirectionTo(_points[i + 1].Location);

			if (Points.Count > 0)
			{
				m_turns = new List<TurnPoint>();
				m_optimizedTurns = new List<TurnPoint>();
				m_groups = new List<PointGroup>();
				m_importantPoints = new List<ImportantPoint>();

				Analyse(false);
			}

			if (m_rawPointCount > 0)
				DataLoaded = true;
		}

		void SimplifyAppendedData()
		{
			var appendedPoints = this.Points.GetRange(m_appendStartIndex, m_appendedPointCount);
			appendedPoints = RemoveStationaryPoints(appendedPoints);

			if (appendedPoints.Count > 0)
			{
				this.Points.RemoveRange(m_appendStartIndex, m_appendedPointCount);

				var firstNewPointAfterSimplify = appendedPoints[0];
				this.Points.Add(firstNewPointAfterSimplify);
			}
		}

		int m_appendedPointCount;
		int m_appendStartIndex;

		public void AppendData(List<GpsPoint> points)
		{
			if (points.Count > 0)
			{
				m_appendedPointCount = points.Count;
				m_appendStartIndex = this.Points.Count;

				foreach (var point in points)
				{
					point.Index = this.Points.Count;
					this.Points.Add(point);
					UpdateBoundingBox(point);
				}

				RemoveStationaryPoints();

				Points[Points.Count - 1].IsSelected = true;

				foreach (var p in points)
					m_importantPoints.Add(new ImportantPoint() { GpsPoint = p });
				if (AutoSave && Info != null && Info.DataPath != null)
					SaveData();
				if (this.ImportantPointCountUpdated != null)
					this.ImportantPointCountUpdated(this, EventArgs.Empty);
			}
		}

		public void AppendData(GpsPoint point)
		{
			List<GpsPoint> points = new List<GpsPoint>();
			points.Add(point);
			AppendData(points);
		}

		public event EventHandler ImportantPointCountUpdated;

		List<TurnPoint> m_turns;

		public List<TurnPoint> Turns
		{
			get { return m_turns; }
		}

		List<TurnPoint> m_optimizedTurns;

		public List<TurnPoint> OptimizedTurns
		{
			get { return m_optimizedTurns; }
		}

		List<PointGroup> m_groups;

		public List<PointGroup> Groups
		{
			get { return m_groups; }
			
		}

		bool m_useCenterLine;

		public bool UseCenterLine
		{
			set { m_useCenterLine = value; }
		}

		public void Analyse()
		{
			Analyse(true);
		}

		public void Analyse(bool generateTurnInstructions)
		{
			SimplifyPolygon();

			if (generateTurnInstructions)
			{
				//Generate turn instructions by analyzing the coordinates. The server is not able to give us this info for the time being.
				GenerateTurnInstructions(); //It is necessary to generate turns for generating groups (activities)

				//Simplify the polygon again after the addition of the new turn points
				SimplifyPolygon();

				//Generate activities (groups) by grouping points.
				GenerateGroups();						
			}
		}

		/// <summary>
		/// The points without those at the same place as the point before them.
		/// </summary>
		static List<GpsPoint> RemoveStationaryPoints(List<GpsPoint> points)
		{
			var moving = new List<GpsPoint>();
			foreach (var point in points)
			{
				var previous = moving.Count > 0 ? moving[moving.Count - 1] : null;
				if (previous == null
					|| Math.Abs(point.Location.Latitude - previous.Location.Latitude) > 0.0000001
					|| Math.Abs(point.Location.Longitude - previous.Location.Longitude) > 0.0000001)
					moving.Add(point);
			}
			return moving;
		}

		void RemoveStationaryPoints()
		{
			for (int i = this.Points.Count - 1; i > 0; --i)
			{
				var previous = Points[i - 1];
				var point = Points[i];

				if (Math.Abs(point.Location.Latitude - previous.Location.Latitude) <= 0.0000001
					&& Math.Abs(point.Location.Longitude - previous.Location.Longitude) <= 0.0000001)
				{
					Points.RemoveAt(i);
				}
			}
		}

		void GenerateGroups()
		{
			List<PointGroup> groups = new List<PointGroup>();
			PointGroup currentGroup = null;
			PointGroup previousGroup = null;

			if (Points.Count > 1)
			{
				foreach (GpsPoint point in Points)
				{
					//create a new group
					if (previousGroup == null || previousGroup.ActivityType != point.ActivityType)
					{
						currentGroup = new PointGroup();

						currentGroup.ActivityType = point.ActivityType;

						currentGroup.AddPoint(point);
						groups.Add(currentGroup);
						point.Group = currentGroup;
						previousGroup = currentGroup;
					}
					else
					{
						if (point.Group == null)
						{
							point.Group = previousGroup;
							point.Group.AddPoint(point);
						}
						else if (point.Group != previousGroup)
						{
							if (point.Group.ActivityType == previousGroup.ActivityType)
							{
								point.Group = previousGroup;
								point.Group.AddPoint(point);
							}
						}
					}
				}
			}

			m_groups = groups;
		}

		void SimplifyPolygon()
		{
			DateTime time = DateTime.Now;
			if (NorthWest == null)
				UpdateBoundingBox();

			int recordBefore = Points.Count;
			List<double> latitudes = new List<double>();
			List<double> longitudes = new List<double>();
			foreach (GpsPoint point in _points)
			{
				latitudes.Add(point.Location.Latitude);
				longitudes.Add(point.Location.Longitude);
			}

			if (latitudes.Count < 2)
			{
				return;
			}

			//Douglas-Peucker algorithm
			DouglasPeucker(_points, 0, _points.Count - 1, SimplifyPolygonFactor);

			//remove stationary record
			for (int i = _points.Count - 1; i > 0; --i)
			{
				var previous = _points[i - 1];
				var point = _points[i];

				if (Math.Abs(point.Location.Latitude - previous.Location.Latitude) <= 0.0000001
					&& Math.Abs(point.Location.Longitude - previous.Location.Longitude) <= 0.0000001)
				{
					_points.RemoveAt(i);
				}
			}

			DateTime time2 = DateTime.Now;
			System.Diagnostics.Debug.WriteLine("time cost {0}", (time2 - time).TotalMilliseconds);
			if (recordBefore > Points.Count)
				Logger.Info(this.GetType().Name, string.Format("Simplified Point: Before: {0} After: {1}", recordBefore, Points.Count));
		}

		///<summary>
		///Douglas-Peucker algorithm implementation
		///</summary>
		static void DouglasPeucker(List<GpsPoint> points, int start, int end, double epsilon)
		{
			var startPoint = points[start].Location;
			var endPoint = points[end].Location;

			var directApproximateDistance = GpsUtil.DistanceBetweenPointsApproximately(points[start].Location, points[end].Location);
#if !SIMPLE
			double distance;
			double officalDistance = GpsUtil.DistanceFromLineToPoint(
				startPoint.Latitude, startPoint.Longitude,
			  endPoint.Latitude, endPoint.Longitude,
					points[start + 1].Location.Latitude, points[start + 1].Location.Longitude,
			   out distance);
#else
			int count = end - start;
			double distance = 0;
			double officalDistance = 0;
			if (count > 1)
		   {
				officalDistance = GpsUtil.DistanceFromLineToPoint(
			   startPoint.Latitude, startPoint.Longitude,
			 endPoint.Latitude, endPoint.Longitude,
				   points[start + 1].Location.Latitude, points[start + 1].Location.Longitude,
			   out distance);
		   }
#endif

			double m_epsilon1 = epsilon / 2;

			// Find the point with the maximum distance
			double dmax = 0;
			int index = 0;

			for (int i = start + 1; i < end; ++i)
			{
				double d;
				double officalDistanceToLine = GpsUtil.DistanceFromLineToPoint(
				   startPoint.Latitude, startPoint.Longitude,
					 endPoint.Latitude, endPoint.Longitude,
					 points[i].Location.Latitude, points[i].Location.Longitude,
					out d);

				double distanceToStart = GpsUtil.DistanceBetweenPointsApproximately(points[start].Location, points[i].Location);
				double percent = distanceToStart / directApproximateDistance;
				double epsilonPercent = officalDistanceToLine / officalDistance;
				if (Math.Abs(epsilonPercent - percent) > m_epsilon1)
				{
#if SIMPLE
					d = officalDistanceToLine;
#else
				d = Math.Abs(epsilonPercent - percent) * directApproximateDistance;
#endif

                    if (d > dmax)
					{
						index = i;
						dmax = d;
					}
				}
				else
				{
					points[i].IsRemoved = true;
				}
			}

			// If max distance is greater than epsilon, recursively simplify
			if (dmax > epsilon)
			{
				DouglasPeucker(points, start, index, epsilon);
				DouglasPeucker(points, index, end, epsilon);
			}
		}

		List<ImportantPoint> m_importantPoints;

		public List<ImportantPoint> ImportantPoints
		{
			get { return m_importantPoints; }
		}

		static readonly double SimplifyPolygonFactor = 0.02;

		public class ImportantPoint
		{
			public GpsPoint GpsPoint;
			public int GpsPointIndex;
			public TurnPoint TurnPoint;
			public double DistanceToNextInKm;
			public double Angle;
		}

		void GenerateTurnInstructions()
		{
			if (_points.Count < 2)
			{
				return;
			}

			m_turns.Clear();
			m_optimizedTurns.Clear();
			ImportantPoints.Clear();

			int wayPointIndex = 0;

			GpsPoint previousGpsPoint = null;

			for (int gpsPointIndex = 0; gpsPointIndex < _points.Count - 1; ++gpsPointIndex)
			{
				var gpsPoint = _points[gpsPointIndex];

				if (gpsPoint.IsRemoved)
				{
					continue;
				}
				
				ImportantPoint importantPoint = new ImportantPoint();
				ImportantPoints.Add(importantPoint);
				importantPoint.Angle = -1000;
				importantPoint.DistanceToNextInKm = GpsUtil.DistanceBetweenPoints(_points[gpsPointIndex].Location, _points[gpsPointIndex + 1].Location) / 1000000.0;
				gpsPoint.DistanceToNextInKm = (float)importantPoint.DistanceToNextInKm;

				importantPoint.GpsPoint = gpsPoint;
				importantPoint.GpsPointIndex = gpsPointIndex;

				//Infer turn direction and angles from bearings and locations of adjacent polylines in one polyline
				if (previousGpsPoint == null)
				{
					previousGpsPoint = gpsPoint;
					continue;
				}

				double angleFromPreviousBearingToCurrent;
				double turnAngle;
				double entryHeadingAngle;
				double exitHeadingAngle;
				TurnDirection direction = gpsPoint.Location.InferTurnDirection(previousGpsPoint.Location, gpsPoint.Direction.Value, out angleFromPreviousBearingToCurrent, out turnAngle, out entryHeadingAngle, out exitHeadingAngle);

				importantPoint.Angle = turnAngle;

				if (Math.Abs(turnAngle) > 15)
				{
					string intoStreet= "TODO";
					TurnPoint turnPoint = new TurnPoint
					{
						Index = wayPointIndex++,
						Direction = direction,
						GpsPointIndex = gpsPointIndex,
						Longitude = _points[gpsPointIndex].Location.Longitude,
						Latitude = _points[gpsPointIndex].Location.Latitude,
						Angle = turnAngle,
						EntryHeadingAngle = entryHeadingAngle,
						ExitHeadingAngle = exitHeadingAngle,
						DistanceToNextInKm = GpsUtil.DistanceBetweenPoints(_points[gpsPointIndex].Location, _points[gpsPointIndex + 1].Location)/1000000.0,
						IntoStreet = intoStreet,
						DebugInfo = string.Format("Point {0}: heading {1:0}, to previous {2:0}, distance {3:0.0}, bearing {4:0}, turn {5:0}", gpsPoint.Index, gpsPoint.Direction.Value, gpsPoint.Location.DirectionTo(previousGpsPoint.Location), GpsUtil.DistanceBetweenPoints(gpsPoint.Location, previousGpsPoint.Location), angleFromPreviousBearingToCurrent, turnAngle)
					};

					if (gpsPoint.Group != null)
						gpsPoint.Group.PointCountAfterReduction++; //Count this point after reduction
					m_turns.Add(turnPoint);
					m_optimizedTurns.Add(turnPoint);
					ImportantPoints[ImportantPoints.Count - 1].TurnPoint = turnPoint;

					gpsPoint.IsStreetIntersection = true;
				}

				previousGpsPoint = _points[gpsPointIndex];
			}
		}

		public void Test()
		{
			var startIndex = 0;
			var endIndexCendidates = new List<int> { 11, 6};

			var start = _points[startIndex].Location;

			foreach (var endIndex in endIndexCendidates)
			{
				var end = _points[endIndex].Location;

				var initialDistance = GpsUtil.DistanceBetweenPoints(start, end);

				for (int i = 0; i <= endIndex - startIndex; ++i)
				{
					var middleIndex = startIndex + i;

					var middle = _points[middleIndex].Location;

					double distanceAPartB;
					var distance = GpsUtil.DistanceFromLineToPoint(start.Latitude, start.Longitude, end.Latitude, end.Longitude, middle.Latitude, middle.Longitude, out distanceAPartB);

					var approximateDistance1 = GpsUtil.DistanceBetweenPointsApproximately(start, end);
					var approximateDistance2 = GpsUtil.DistanceBetweenPointsApproximately(start, middle);

					Logger.Debug(GetType().Name, "-------------");
					Logger.Debug(GetType().Name, string.Format("A: {0} Index: {1}", approximateDistance2 / approximateDistance1, i));
					Logger.Debug(GetType().Name, string.Format("B: {0} Index: {1}", distanceAPartB / initialDistance, i));
				}
			}
		}

		public bool Starred
		{
			set 
			{ 
				starred = value; 
			}
		}

		/// <summary>
		/// Tracks are ordered as their infos are.
		/// </summary>
		public int CompareTo(object obj)
		{
			var other = obj as Track;
			if (other == null)
				return 1;
			if (trackInfo == null || other.trackInfo == null)
				return (trackInfo == null ? 0 : 1) - (other.trackInfo == null ? 0 : 1);

			return trackInfo.CompareTo(other.trackInfo);
		}

		///<summary>
		///Replay status
		///</summary>
		public enum ReplayStatus
		{
			///<summary>
			///No one is replaying this GPS route
			///</summary>
			None,

			///<summary>
			///Replaying this GPS route
			///</summary>
			Replaying,

			///<summary>
			///Recording this GPS route
			///</summary>
			Recording,

			///<summary>
			///Paused recording or replaying this GPS route
			///</summary>
			Paused
		}
	}

}

using System;
using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.Model.GpsTrack
{
    /// <summary>
    /// This class is used by manager side maintained gps trail of the truck.
    /// 
    /// When the fleet manager needs to visualize a truck path, it has to retrieve the 
    /// gpstrail for the truck. The time points of the track are filtered by smoothing technique,
    /// when the fleet manager wants to visualize a longer period into the past, a new gpstrail is retrieved.
    /// </summary>
    public class TrackBuffer
    {
        private int m_sizeInSeconds;
        private List<GpsPoint> m_points;

        public TrackBuffer()
        {
            m_points = new List<GpsPoint>();
        }

        /// <summary>
        /// Before we add new data, we always remove old datas that are out of the window.
        /// </summary>
        public int SizeInSeconds
        {
            set { m_sizeInSeconds = value; }
        }

        /// <summary>
        /// Removes old data in the buffer, the old points are those before (Now - Buffer Size)
        /// </summary>
        public void RemoveOldData()
        {
            if (m_points.Count == 0)
                return;

            // Points older than now minus SizeInSeconds are dropped; for example, with 600 the
            // cut-off is ten minutes ago.
            DateTime checkTime = DateTime.Now.AddSeconds(-m_sizeInSeconds);
            int removeTill = -1;
            // Assumes points are sorted by time; it stops at the first point after the cut-off, so
            // out-of-order old points later in the list are kept.
            foreach (GpsPoint point in m_points)
            {
                if (point.Location.Time < checkTime)
                    removeTill++;

                if(point.Location.Time > checkTime)
                    break;
            }

            // removeTill is the index of the last old point, so RemoveRange takes removeTill plus
            // one items from the front.
            if (removeTill >= 0)
                m_points.RemoveRange(0, removeTill + 1);
        }

        public List<GpsPoint> Points
        {
            get { return m_points; }
        }

        /// <summary>
        /// Append data to trail. The points are sorted by time.
        /// </summary>
        /// <param name="points"></param>
        public void AppendData(List<GpsPoint> points)
        {
            RemoveOldData();
            m_points.AddRange(points);
            m_points.Sort((a, b) => a.Location.Time.CompareTo(b.Location.Time));
        }
    }
}

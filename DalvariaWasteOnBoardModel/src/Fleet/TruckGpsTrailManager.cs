#region Using Directives

using System.Linq;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.Model.Location;
using Track = Dalvaria.WasteOnBoard.Model.GpsTrack.Track;

#endregion

namespace Dalvaria.WasteOnBoard.Model.Fleet
{
    /// <summary>
    /// Used by Fleet manager. Is create per FleetManagerSession. The manager gets truck gps trail from remote host, 
    /// since we do not want to gain every data from the remote host each time, we cache the gps data into local file 
    /// to optimize performance.
    /// 
    /// Each FleetManagerSession manages one TruckGpsTrackManager.
    /// </summary>
    public class TruckGpsTrailManager
    {
        private static readonly string LogSource = null;

        private string m_dataPath;
        private IFleetManagerSessionDal m_dal;

        public TruckGpsTrailManager(string dataPath, IFleetManagerSessionDal dal)
        {
            DataPath = dataPath;
            Dal = dal;
        }

        public string DataPath
        {
            get { return m_dataPath; }
            private set { m_dataPath = value; }
        }

        public IFleetManagerSessionDal Dal
        {
            get { return m_dal;}
            private set { m_dal = value;}
        }

        /// <summary>
        /// Updates the gps track .The returned value only has data newly retrieved, it does not have cached data in 
        /// file.
        /// </summary>
        /// <param name="track"></param>
        public void UpdateGpsTrack(Track track)
        {
           
        }
    }
}

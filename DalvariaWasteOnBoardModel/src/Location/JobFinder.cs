using Dalvaria.WasteOnBoard.Util;
namespace Dalvaria.WasteOnBoard.Model.Location
{
    public class JobFinder
    {
		/// <summary>
		/// The m_session.
		/// </summary>
		private readonly Session m_session;
		/// <summary>
		/// The truck location.
		/// </summary>
		private LocationData m_truckLocation;

		/// <summary>
		/// The m_ad hoc job loc.
		/// </summary>
		private LocationData m_adHocJobLocation;

        /// <summary>
        /// The session is fixed for the finder's lifetime; only the locations change.
        /// </summary>
        public JobFinder(Session session)
        {
            m_session = session;
            Logger.Debug("JobFinder", "Constructor");
        }

		/// <summary>
		/// Gets or Sets the Session.
		/// </summary>
		/// <value>The session.</value>
		public Session Session
        {
            get
            {
                return m_session;
            }
        }

		/// <summary>
		/// Gets the truck location.
		/// </summary>
		/// <value>The truck location.</value>
		public LocationData TruckLocation
        {
            get { return m_truckLocation; }
        }

		/// <summary>
		/// Updates the truck's location.
		/// </summary>
		/// <param name="loc">Location.</param>
		public void UpdateTruckLocation(LocationData loc)
        {
            // Stored as given with no validation, so a null or invalid fix replaces the previous
            // one.
            m_truckLocation = loc;
        }

		/// <summary>
		/// Gets or Sets the ad hoc job location.
		/// </summary>
		/// <value>The ad hoc job location.</value>
		public LocationData AdHocJobLocation
        {
            set
            {
                // Logs the previous ad hoc location, before the new value is assigned.
                Logger.Info("", " AdHoc Job Location written : ", m_adHocJobLocation);
                m_adHocJobLocation = value;
            }

        }
    }
}

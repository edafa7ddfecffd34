/*
 * Index entry for one stored session: a few public fields describing it, written into the session
 * index XML, plus links to the loaded session that are not written. SessionManager creates
 * entries, fills them through Update before each save, and reads IsCrashed and IsUnfinished to
 * find sessions left open.
 */
namespace Dalvaria.WasteOnBoard.DataAccess
{
    using System;
    using System.Linq;
    using System.Xml.Serialization;
    using Dalvaria.WasteOnBoard.Model;
    using Dalvaria.WasteOnBoard.Model.DriversTeam;

    using Dalvaria.WasteOnBoard.Model.Fleet;

    [Serializable]
    public class SessionInfo
    {
        #region Fields

        /// <summary>
        /// Public fields are what XmlSerializer writes to the index; the read-only properties below
        /// are not written.
        /// </summary>
        public SessionType DalType;
        public string ServerUrl;
        public Model.SessionStatus Status;
        public int UnsentMessageCount;
        public int ArchiveMessageCount;
        public string RouteNumber;
        /// <summary>
        /// Names the session's data folder; SessionManager compares it with the session's current
        /// key to find a folder left under an old key.
        /// </summary>
        public string SessionKey;
        public string MergedSessionKeys;

        #endregion

        #region Constructors

        internal SessionInfo()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Not in the index file; SessionManager.LoadSession sets it when the session's files read
        /// back.
        /// </summary>
        [XmlIgnore]
        public Session Session { internal set; get; }

        /// <summary>
        /// False while no session is loaded, including when its files could not be read.
        /// </summary>
        public bool IsCrashed
        {
            get { return Session != null && Session.IsCrashed; }
        }

        public bool IsUnfinished
        {
            get { return Session != null && Session.IsUnfinished; }
        }


        #endregion

        #region Implementation

        #region Public accessable methods

        /// <summary>
        /// Needs Session and its SessionDal to be set. It copies the current state into the fields
        /// that go to the index.
        /// </summary>
        public void Update()
        {
            var dal = Session.SessionDal;
            DalType = Device.SessionType;
            ServerUrl = Model.Config.ConfigManager.Instance.Configs.CurrentServerUrl;
            Status = Session.Status;
            UnsentMessageCount = dal.UnsentMessageCount;
            var httpDal = dal as DirectHttp.SessionDal;
            // Only the DirectHttp DAL keeps an archive count; any other DAL gives 0.
            ArchiveMessageCount = httpDal == null ? 0 : httpDal.ArchivedMessageCount;
            // The current route, else the first of the session's routes, else none, which gives a
            // null RouteNumber.
            var route = Session.CurrentRoute ?? (Session.Routes == null ? null : Session.Routes.FirstOrDefault());
            RouteNumber = route == null ? null : route.Number;
            SessionKey = Session.Key;
        }

        #endregion

        #region Private accessable methods

        /// <summary>
        /// Not in the index, so after a reload it is false and the next SaveSession hooks the
        /// session's events again.
        /// </summary>
        [XmlIgnore]
        public bool EventsHookedUp { get; set; }

        #endregion

        #endregion
    }
}

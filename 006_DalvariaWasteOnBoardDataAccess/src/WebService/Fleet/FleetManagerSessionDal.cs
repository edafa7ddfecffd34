#region Usings

using System;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.DataAccess.Xml;
using Dalvaria.WasteOnBoard.DataAccess.TruckTracker;
using Dalvaria.WasteOnBoard.DataAccess.DirectHttp;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.WebService.Fleet
{
    /// <summary>
    /// Fleet manager access through the truck tracking web service.
    /// </summary>
    [Serializable]
    public class FleetManagerSessionDal : IFleetManagerSessionDal
    {
        private string m_serverUrl;

        public FleetManagerSessionDal()
        {
        }

        public string ServerUrl
        {
            set { m_serverUrl = value + @"/TruckTracking/TruckTracker.asmx"; }
        }

        /// <summary>
        /// Write-only from outside. Only this class reads it.
        /// </summary>
        public ManagerLoginInfo LoginInfo { set; private get; }

        #region Logging

        private static string LogSource = null;

        #endregion
    }
}

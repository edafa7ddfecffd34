/*
 * Location request with the LOCATE process name, built from the session key and a location
 * reading. GpsPointCount reports how many points it holds and has no setter.
 */
#region Usings

using System;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.DataAccess.Xml;
using System.Globalization;
using Dalvaria.WasteOnBoard.DataAccess.LocalFile;
using Newtonsoft.Json;
using Dalvaria.WasteOnBoard.Model.Location;
using PolylineEncoder;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    [Serializable]
    internal class GpsMessage : Message
    {
        #region Fields

        private static CultureInfo s_cultureInfo = null;

        /// <summary>
        /// Backing value of GpsPointCount; as a serialized field it survives a binary save of the
        /// message.
        /// </summary>
        private int m_gpsPointCount;

        #endregion

        #region Constructors

        public GpsMessage(string sessionKey, LocationData location)
            : base(sessionKey, "LOCATE")
        {
        }

        #endregion

        #region Properties

        public int GpsPointCount
        {
            get { return m_gpsPointCount; }
        }

        #region Implementation

        public override void AppendDataFrom(Message other)
        {
        }

        #endregion

        #endregion
    }
}

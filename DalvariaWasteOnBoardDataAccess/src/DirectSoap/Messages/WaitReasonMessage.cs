/*
 * Describes a query-type message, registered under number 39, that carries a position, odometer
 * reading, route and order references, and a wait reason. The reason is given as a ReasonType enum
 * value plus free text in OtherReason. Like the other messages it maps to the DCS_MESSAGE root
 * element and keeps every value nullable behind get/set properties. Its ReadXml, WriteXml,
 * ReadJson and WriteJson methods all have empty bodies.
 */
namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    #region Using Directives;

    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;
    using System.Xml.Serialization;
    using Newtonsoft.Json;

    #endregion

    /// <summary>
    /// The attributes are listed in a different order than in the other messages; attribute order
    /// on a class has no effect in C#.
    /// </summary>
    [Serializable]
    [DcsMessage(39, DcsMessageType.Query)]
    [XmlRoot("DCS_MESSAGE")]
    public class WaitReasonMessage : DcsMessage, IHasRouteUniqueIdReference, ICoordinateMessage, IXmlSerializable, IJsonSerializable, IDcsMessage
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? xCoord;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? yCoord;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? odoMeter;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? routeUniqueIdReference;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? orderUniqueIdReference;
        
        /// <summary>
        /// Property and enum share the name ReasonType; in the property declaration, ReasonType?
        /// still resolves to the enum type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ReasonType? reasonType;
        
        /// <summary>
        /// Free text kept beside reasonType; nothing in this class links the two, so either can be
        /// set without the other.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string otherReason;

        public int? XCoord
        {
            get { return xCoord; } set { xCoord = value; }
        }

        public int? YCoord
        {
            get { return yCoord; } set { yCoord = value; }
        }

        public int? OdoMeter
        {
            get { return odoMeter; } set { odoMeter = value; }
        }

        public int? RouteUniqueIdReference
        {
            get { return routeUniqueIdReference; } set { routeUniqueIdReference = value; }
        }

        public int? OrderUniqueIdReference
        {
            get { return orderUniqueIdReference; } set { orderUniqueIdReference = value; }
        }

        public ReasonType? ReasonType
        {
            get { return reasonType; } set { reasonType = value; }
        }

        public string OtherReason
        {
            get { return otherReason; } set { otherReason = value; }
        }

        #region IXmlSerializable Members

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
        }

        #endregion

        #region IJsonSerializable Members

        void IJsonSerializable.ReadJson(JsonReader reader)
        {
        }

        void IJsonSerializable.WriteJson(JsonWriter writer)
        {
        }

        #endregion
    }
}

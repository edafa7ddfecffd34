/*
 * Describes a query-type message, registered under number 1, that reports a position, odometer
 * reading, route and order references, a VirType value and a Problem value. The two enum fields
 * are nullable like the rest, so an unset type or problem stays null. WriteXml calls the inherited
 * StartWrite and then adds seven attributes in a fixed order. The read and JSON methods have empty
 * bodies.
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

    [Serializable]
    [XmlRoot("DCS_MESSAGE")]
    [DcsMessage(1, DcsMessageType.Query)]
    public class VIRMessage : DcsMessage, IHasRouteUniqueIdReference, ICoordinateMessage, IXmlSerializable, IJsonSerializable, IDcsMessage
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
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VirType? type;
        
        /// <summary>
        /// Field, property and enum all share the name Problem; in the property declaration,
        /// Problem? still names the enum type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Problem? problem;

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

        public VirType? Type
        {
            get { return type; } set { type = value; }
        }

        public Problem? Problem
        {
            get { return problem; } set { problem = value; }
        }

        #region IXmlSerializable Members

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // Called before the attributes, so anything the base writes for the message comes
            // ahead of XCOORD and the rest.
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            // TYPE and PROBLEM carry enum values; their text form is decided by the WriteAttribute
            // overload chosen for a nullable enum, not by this class.
            writer.WriteAttribute("TYPE", Type);
            writer.WriteAttribute("PROBLEM", Problem);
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

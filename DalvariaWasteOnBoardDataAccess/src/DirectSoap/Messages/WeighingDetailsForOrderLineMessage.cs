/*
 * Describes a query-type message, registered under number 44, that carries a weighing for one
 * order line. It holds the weigh time, the weight as a whole number, the equipment type and an
 * order line reference, beside the usual position, odometer, route and order references. All
 * values are nullable fields behind get/set properties with no checks, so negative or missing
 * weights pass through unchanged. The XML and JSON methods all have empty bodies.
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
    [DcsMessage(44, DcsMessageType.Query)]
    public class WeighingDetailsForOrderLineMessage : DcsMessage, IHasRouteUniqueIdReference, ICoordinateMessage, IXmlSerializable, IJsonSerializable, IDcsMessage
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
        /// The name is spelled Weightime, and the property keeps the same spelling, so callers must
        /// use Weightime.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? weightime;
        
        /// <summary>
        /// Stored as int?, so a fractional weight cannot be held; the unit is not fixed anywhere in
        /// this class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? weight;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string equipmentType;
        
        /// <summary>
        /// References the order line in addition to orderUniqueIdReference, so a message can point
        /// at both the order and one of its lines. The two are not checked against each other.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? orderLineUniqueIdReference;
        
        /// <summary>
        /// Position and odometer are plain int? values with no range checks, matching the other
        /// messages that implement ICoordinateMessage.
        /// </summary>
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

        public DateTime? Weightime
        {
            get { return weightime; } set { weightime = value; }
        }

        public int? Weight
        {
            get { return weight; } set { weight = value; }
        }

        public string EquipmentType
        {
            get { return equipmentType; } set { equipmentType = value; }
        }

        public int? OrderLineUniqueIdReference
        {
            get { return orderLineUniqueIdReference; } set { orderLineUniqueIdReference = value; }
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

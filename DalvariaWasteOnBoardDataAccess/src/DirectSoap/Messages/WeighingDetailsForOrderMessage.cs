/*
 * Holds the weighing details for an order: a position, an odometer value, route, order and order
 * line references, a weigh order number, a weight and a waste flow number. WriteXml writes them as
 * attributes of a DCS_MESSAGE element. It calls StartWrite first and then adds nine attributes in
 * a fixed order. The properties are plain get and set pairs with no checks, so nulls and empty
 * strings are handed to the writer unchanged.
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
    /// Weighing details for a whole order. Unlike the order line message, it also implements
    /// IHasWasteFlowNumber and carries a weigh order number string. It keeps an order line
    /// reference as well, which may be null when the details cover the whole order. Attribute order
    /// differs from its siblings but does not change behaviour.
    /// </summary>
    [Serializable]
    [DcsMessage(40, DcsMessageType.Query)]
    [XmlRoot("DCS_MESSAGE")]
    public class WeighingDetailsForOrderMessage : DcsMessage, IHasRouteUniqueIdReference, IHasWasteFlowNumber, ICoordinateMessage, IXmlSerializable, IJsonSerializable, IDcsMessage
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
        private int? orderLineUniqueIdReference;
        
        /// <summary>
        /// The weigh order number is a string and goes out as WEIGH_ORDER_NUMBER. It is separate
        /// from the integer order reference, which goes out as ORDER_UNIQUE_ID.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string weighOrderNumber;
        
        /// <summary>
        /// WeighDataFromOBSMessage uses the same WEIGHT attribute name for its int weight.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? weight;
        
        /// <summary>
        /// WasteFlowNumber is kept as a string, so any leading characters or zeros pass through
        /// unchanged rather than being parsed as a number.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string wasteFlowNumber;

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

        public int? OrderLineUniqueIdReference
        {
            get { return orderLineUniqueIdReference; } set { orderLineUniqueIdReference = value; }
        }

        public string WeighOrderNumber
        {
            get { return weighOrderNumber; } set { weighOrderNumber = value; }
        }

        public int? Weight
        {
            get { return weight; } set { weight = value; }
        }

        /// <summary>
        /// WasteFlowNumber satisfies IHasWasteFlowNumber, and its value goes out under the shorter
        /// name WASTE_FLOW_NR.
        /// </summary>
        public string WasteFlowNumber
        {
            get { return wasteFlowNumber; } set { wasteFlowNumber = value; }
        }

        #region IXmlSerializable Members

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // StartWrite from the base class runs before any attribute is added, so anything it
            // writes on the element comes first.
            StartWrite(writer);
            // The attributes follow the field declaration order, with the order line reference
            // placed right after the order reference.
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("ORDER_LINE_UNIQUE_ID", OrderLineUniqueIdReference);
            writer.WriteAttribute("WEIGH_ORDER_NUMBER", WeighOrderNumber);
            writer.WriteAttribute("WEIGHT", Weight);
            // Changing this string changes the attribute name on the element, while the property
            // name stays as it is.
            writer.WriteAttribute("WASTE_FLOW_NR", WasteFlowNumber);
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

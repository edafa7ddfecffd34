/*
 * Holds one weighing record from the onboard system and converts it to and from the attributes of
 * a DCS_MESSAGE element. ReadXml calls StartRead and then fills each property from a named
 * attribute. WriteXml calls StartWrite and then writes the same thirteen attribute names in the
 * same order, so a record written here carries every name that ReadXml looks for. Every property
 * is a plain get and set with no checks, so any value, including null, is stored and passed on as
 * given.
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
    /// Weigh data message from the onboard system. It carries both an order and an order line
    /// reference, plus a sequence number, a ticket number, a container and a manual flag. Every
    /// value type is nullable, so zero weight and absent weight stay distinct.
    /// </summary>
    [Serializable]
    [XmlRoot("DCS_MESSAGE")]
    [DcsMessage(10, DcsMessageType.Query)]
    public class WeighDataFromOBSMessage : DcsMessage, IHasRouteUniqueIdReference, ICoordinateMessage, IXmlSerializable, IJsonSerializable, IDcsMessage
    {
        /// <summary>
        /// XCoord and YCoord form the position pair. Nothing here checks that both are set
        /// together, so one can be null while the other has a value.
        /// </summary>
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
        private int? sequenceNumber;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? weightime;
        
        /// <summary>
        /// The ticket number is kept as a string, so its characters pass through without being
        /// parsed as a number.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string weighTicketNumber;
        
        /// <summary>
        /// The field is spelled swtch because switch is a reserved C# keyword. The public property
        /// can still be called Switch, since C# is case-sensitive.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? swtch;
        
        /// <summary>
        /// Weight is a whole number, so a fractional weight cannot be held in this field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? weight;
        
        /// <summary>
        /// ORDER_LINE_UNIQUE_ID is read and written right after ORDER_UNIQUE_ID, before
        /// SEQUENCE_NUMBER, so the attribute order on the element differs from the field order
        /// here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? orderLineUniqueIdReference;
        
        /// <summary>
        /// Container is a free string and goes out under the CONTAINER attribute.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string container;
        
        /// <summary>
        /// Nullable enum, so a missing manual indicator is not read as the enum's default member.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private WeighDataManual? manual;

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

        public int? SequenceNumber
        {
            get { return sequenceNumber; } set { sequenceNumber = value; }
        }

        public DateTime? Weightime
        {
            get { return weightime; } set { weightime = value; }
        }

        public string WeighTicketNumber
        {
            get { return weighTicketNumber; } set { weighTicketNumber = value; }
        }

        /// <summary>
        /// Switch is read from and written to the SWITCH attribute, like the other nullable int
        /// values.
        /// </summary>
        public int? Switch
        {
            get; set;
        }

        public int? Weight
        {
            get { return weight; } set { weight = value; }
        }

        public int? OrderLineUniqueIdReference
        {
            get { return orderLineUniqueIdReference; } set { orderLineUniqueIdReference = value; }
        }

        public string Container
        {
            get { return container; } set { container = value; }
        }

        public WeighDataManual? Manual
        {
            get { return manual; } set { manual = value; }
        }

        #region IXmlSerializable Members

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // StartRead comes from the base class hierarchy and runs before any attribute is read,
            // matching StartWrite at the top of WriteXml. Keep it first.
            StartRead(reader, false);
            // Each value is fetched by an attribute name. These strings must match the ones in
            // WriteXml, or a written message will not fill the same property when read.
            XCoord = reader.ReadNullableIntAttribute("XCOORD");
            YCoord = reader.ReadNullableIntAttribute("YCOORD");
            OdoMeter = reader.ReadNullableIntAttribute("ODOMETER");
            RouteUniqueIdReference = reader.ReadNullableIntAttribute("ROUTE_UNIQUE_ID");
            OrderUniqueIdReference = reader.ReadNullableIntAttribute("ORDER_UNIQUE_ID");
            OrderLineUniqueIdReference = reader.ReadNullableIntAttribute("ORDER_LINE_UNIQUE_ID");
            SequenceNumber = reader.ReadNullableIntAttribute("SEQUENCE_NUMBER");
            // Weightime is filled through ReadDateTimeAttribute, unlike the int values, which use
            // ReadNullableIntAttribute.
            Weightime = reader.ReadDateTimeAttribute("WEIGHTIME");
            // The ticket number and the container are the two values read as plain strings.
            WeighTicketNumber = reader.ReadStringAttribute("WEIGH_TICKET_NUMBER");
            Switch = reader.ReadNullableIntAttribute("SWITCH");
            Weight = reader.ReadNullableIntAttribute("WEIGHT");
            Container = reader.ReadStringAttribute("CONTAINER");
            // Manual is the only enum read in this class, and it goes through ReadNullableEnum
            // with WeighDataManual as the type argument.
            Manual = reader.ReadNullableEnum<WeighDataManual>("MANUAL");
        }

        /// <summary>
        /// The fields travel as attributes of the message element, under the names ReadXml reads.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("ORDER_LINE_UNIQUE_ID", OrderLineUniqueIdReference);
            writer.WriteAttribute("SEQUENCE_NUMBER", SequenceNumber);
            writer.WriteAttribute("WEIGHTIME", Weightime);
            writer.WriteAttribute("WEIGH_TICKET_NUMBER", WeighTicketNumber);
            writer.WriteAttribute("SWITCH", Switch);
            writer.WriteAttribute("WEIGHT", Weight);
            writer.WriteAttribute("CONTAINER", Container);
            // MANUAL is written last, after CONTAINER, in the same position it has in ReadXml.
            writer.WriteAttribute("MANUAL", Manual);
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

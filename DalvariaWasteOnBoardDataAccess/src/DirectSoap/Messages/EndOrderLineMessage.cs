/*
 * Carries the end of one order line as DCS message 15, with location, odometer, route, order and
 * line references, end time, reason-not text, executed quantity and hold flag. WriteXml turns each
 * property into an attribute of the message element and ReadXml reads the same names back, both
 * after the base StartWrite or StartRead call, so the two attribute lists must change together to
 * keep a round trip.
 */
using System;
using System.Xml.Serialization;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    /// <summary>
    /// An order line is identified by OrderLineUniqueIdReference together with the order and route
    /// references.
    /// </summary>
    [Serializable]
    [DcsMessage(15, DcsMessageType.Query)]
    [XmlRoot("DCS_MESSAGE")]
    public class EndOrderLineMessage : DcsMessage, IEndMessage, IHasRouteUniqueIdReference, IXmlSerializable,
        IJsonSerializable
    {
        public int? XCoord { get; set; }
        public int? YCoord { get; set; }
        public int? OdoMeter { get; set; }
        public int? RouteUniqueIdReference { get; set; }
        public int? OrderUniqueIdReference { get; set; }
        public DateTime? EndTime { get; set; }
        public string ReasonNot { get; set; }
        public int? OrderLineUniqueIdReference { get; set; }
        /// <summary>
        /// A decimal rather than an integer, so fractional executed quantities are kept.
        /// </summary>
        public decimal? NumberExecuted { get; set; }
        /// <summary>
        /// A nullable IntBoolean, so "not set" is distinct from both true and false.
        /// </summary>
        public IntBoolean? OnHold { get; set; }

        void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            // Every attribute read below happens after StartRead, in the same order as WriteXml
            // writes them.
            StartRead(reader, false);
            XCoord = reader.ReadNullableIntAttribute("XCOORD");
            YCoord = reader.ReadNullableIntAttribute("YCOORD");
            OdoMeter = reader.ReadNullableIntAttribute("ODOMETER");
            RouteUniqueIdReference = reader.ReadNullableIntAttribute("ROUTE_UNIQUE_ID");
            OrderUniqueIdReference = reader.ReadNullableIntAttribute("ORDER_UNIQUE_ID");
            OrderLineUniqueIdReference = reader.ReadNullableIntAttribute("ORDER_LINE_UNIQUE_ID");
            EndTime = reader.ReadDateTimeAttribute("END_TIME");
            ReasonNot = reader.ReadStringAttribute("REASON_NOT");
            var executed = reader.ReadStringAttribute("NUMBER_EXECUTED");
            // An absent NUMBER_EXECUTED stays null; otherwise XmlConvert parses the
            // culture-invariant form, so "2.5" gives 2.5m whatever the machine's locale, and
            // non-numeric text throws a FormatException.
            NumberExecuted = executed == null ? (decimal?)null : System.Xml.XmlConvert.ToDecimal(executed);
            OnHold = reader.ReadNullableEnum<IntBoolean>("ON_HOLD");
        }

        /// <summary>
        /// The fields travel as attributes of the message element, under the names ReadXml reads.
        /// </summary>
        void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("ORDER_LINE_UNIQUE_ID", OrderLineUniqueIdReference);
            writer.WriteAttribute("END_TIME", EndTime);
            writer.WriteAttribute("REASON_NOT", ReasonNot);
            // NUMBER_EXECUTED is written only when set, using XmlConvert's invariant form, so 2.5m
            // goes out as "2.5" and the parse in ReadXml reads it back unchanged.
            if (NumberExecuted != null)
                writer.WriteAttributeString("NUMBER_EXECUTED", System.Xml.XmlConvert.ToString(NumberExecuted.Value));
            writer.WriteAttribute("ON_HOLD", OnHold);
        }

        void IJsonSerializable.ReadJson(Newtonsoft.Json.JsonReader reader)
        {
        }

        void IJsonSerializable.WriteJson(Newtonsoft.Json.JsonWriter writer)
        {
        }
    }
}

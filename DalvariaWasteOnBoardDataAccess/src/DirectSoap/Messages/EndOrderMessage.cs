/*
 * Carries the end of a whole order as DCS message 13: location, odometer, route and order
 * references, end time, a reason-not text and a remark. ReadXml and WriteXml each start with the
 * base StartRead or StartWrite call and then handle the same eight attribute names in the same
 * order, so renaming or adding a field means changing both methods and the property together.
 */
using System;
using System.Xml.Serialization;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    /// <summary>
    /// This class uses ReasonNot and a singular Remark, and does not implement IHasRemarks.
    /// </summary>
    [Serializable]
    [DcsMessage(13, DcsMessageType.Query)]
    [XmlRoot("DCS_MESSAGE")]
    public class EndOrderMessage : DcsMessage, IEndMessage, IHasRouteUniqueIdReference, IXmlSerializable,
        IJsonSerializable
    {
        public int? XCoord { get; set; }
        public int? YCoord { get; set; }
        public int? OdoMeter { get; set; }
        public int? RouteUniqueIdReference { get; set; }
        public int? OrderUniqueIdReference { get; set; }
        public DateTime? EndTime { get; set; }
        /// <summary>
        /// A nullable string, where null leaves the value unset.
        /// </summary>
        public string ReasonNot { get; set; }
        public string Remark { get; set; }

        void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            StartRead(reader, false);
            XCoord = reader.ReadNullableIntAttribute("XCOORD");
            YCoord = reader.ReadNullableIntAttribute("YCOORD");
            OdoMeter = reader.ReadNullableIntAttribute("ODOMETER");
            RouteUniqueIdReference = reader.ReadNullableIntAttribute("ROUTE_UNIQUE_ID");
            OrderUniqueIdReference = reader.ReadNullableIntAttribute("ORDER_UNIQUE_ID");
            // END_TIME is read with the DateTime reader while WriteXml passes the nullable
            // EndTime, so a round trip depends on those two helpers agreeing on the format.
            EndTime = reader.ReadDateTimeAttribute("END_TIME");
            ReasonNot = reader.ReadStringAttribute("REASON_NOT");
            // The remark travels as REMARK, singular, unlike the REMARKS attribute used by the
            // refuelling and miscellaneous-action messages, so the names must not be merged.
            Remark = reader.ReadStringAttribute("REMARK");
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
            writer.WriteAttribute("END_TIME", EndTime);
            writer.WriteAttribute("REASON_NOT", ReasonNot);
            writer.WriteAttribute("REMARK", Remark);
        }

        void IJsonSerializable.ReadJson(Newtonsoft.Json.JsonReader reader)
        {
        }

        void IJsonSerializable.WriteJson(Newtonsoft.Json.JsonWriter writer)
        {
        }
    }
}

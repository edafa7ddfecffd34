/*
 * Describes a query message, tagged 28 in its DcsMessage attribute, that reports the end of a
 * disposal on a route with position, odometer, route, order and customer references and an end
 * time. XmlSerializer opens the DCS_MESSAGE root element and calls WriteXml, which runs the base
 * StartWrite and then adds each written property as an attribute of that element.
 */
using System;
using System.Xml.Serialization;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    [Serializable]
    [DcsMessage(28, DcsMessageType.Query)]
    [XmlRoot("DCS_MESSAGE")]
    public class EndDisposalFromRouteMessage : DcsMessage, IEndMessage, IHasRouteUniqueIdReference,
        IXmlSerializable, IJsonSerializable
    {
        public int? XCoord { get; set; }
        public int? YCoord { get; set; }
        public int? OdoMeter { get; set; }
        public int? RouteUniqueIdReference { get; set; }
        public int? OrderUniqueIdReference { get; set; }
        public DateTime? EndTime { get; set; }
        /// <summary>
        /// Pto1 and Pto2 can be set, but WriteXml does not put them in the XML.
        /// </summary>
        public int? Pto1 { get; set; }
        public int? Pto2 { get; set; }
        public int? CustomerUniqueIdReference { get; set; }

        void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
        }

        void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            // StartWrite runs before any attribute of this class, so its output always comes
            // first.
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("CUSTOMER_UNIQUE_ID", CustomerUniqueIdReference);
            writer.WriteAttribute("END_TIME", EndTime);
        }

        void IJsonSerializable.ReadJson(Newtonsoft.Json.JsonReader reader)
        {
        }

        void IJsonSerializable.WriteJson(Newtonsoft.Json.JsonWriter writer)
        {
        }
    }
}

/*
 * Describes query message 3, the end of a disposal without an order, holding position, odometer,
 * route and order references and both a start and an end time. Its XML form is the DCS_MESSAGE
 * element with StartWrite's output first and then one attribute per property, in declaration
 * order.
 */
using System;
using System.Xml.Serialization;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    [Serializable]
    [DcsMessage(3, DcsMessageType.Query)]
    [XmlRoot("DCS_MESSAGE")]
    public class EndDisposalWithoutOrderMessage : DcsMessage, IEndMessageWithStart, IHasRouteUniqueIdReference,
        IXmlSerializable, IJsonSerializable
    {
        public int? XCoord { get; set; }
        public int? YCoord { get; set; }
        public int? OdoMeter { get; set; }
        public int? RouteUniqueIdReference { get; set; }
        public int? OrderUniqueIdReference { get; set; }
        /// <summary>
        /// StartTime sets this message apart from the route disposal end message, which has only
        /// EndTime and implements IEndMessage instead of IEndMessageWithStart.
        /// </summary>
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }

        void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
        }

        void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("START_TIME", StartTime);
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

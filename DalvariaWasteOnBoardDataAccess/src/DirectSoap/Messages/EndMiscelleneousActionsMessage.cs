/*
 * Describes query message 148, which ends miscellaneous actions with position, odometer, shift,
 * route and order references, a time span and a free-text reason and remarks. WriteXml puts
 * StartWrite's output first and then writes a subset of the properties as attributes of
 * DCS_MESSAGE. Shift and Remarks back the IHasShift and IHasRemarks interfaces.
 */
using System;
using System.Xml.Serialization;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    [Serializable]
    [DcsMessage(148, DcsMessageType.Query)]
    [XmlRoot("DCS_MESSAGE")]
    public class EndMiscelleneousActionsMessage : DcsMessage, IEndMessageWithStart, IHasRouteUniqueIdReference,
        IHasShift, IHasRemarks, IXmlSerializable, IJsonSerializable
    {
        public int? XCoord { get; set; }
        public int? YCoord { get; set; }
        public int? OdoMeter { get; set; }
        public string Shift { get; set; }
        public int? RouteUniqueIdReference { get; set; }
        public int? OrderUniqueIdReference { get; set; }
        /// <summary>
        /// ShiftSequence, CostDept and MenuReason are held here, but WriteXml leaves them out of
        /// the XML.
        /// </summary>
        public int? ShiftSequence { get; set; }
        public string CostDept { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string Reason { get; set; }
        public int? MenuReason { get; set; }
        public string Remarks { get; set; }

        void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
        }

        void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            // Attributes follow StartWrite in a fixed order: coordinates, odometer, shift,
            // references, times, then reason and remarks.
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("SHIFT", Shift);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("START_TIME", StartTime);
            writer.WriteAttribute("END_TIME", EndTime);
            writer.WriteAttribute("REASON", Reason);
            writer.WriteAttribute("REMARKS", Remarks);
        }

        void IJsonSerializable.ReadJson(Newtonsoft.Json.JsonReader reader)
        {
        }

        void IJsonSerializable.WriteJson(Newtonsoft.Json.JsonWriter writer)
        {
        }
    }
}

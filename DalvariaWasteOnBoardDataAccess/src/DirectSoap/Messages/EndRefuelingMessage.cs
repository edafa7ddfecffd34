/*
 * Describes query message 121, the end of a refueling. It carries position, odometer, shift and
 * references, the time span, what was refueled and from which company, fuel type, litres,
 * currency, amount, pay method, fill state and Adblue litres. WriteXml starts with StartWrite and
 * then adds one DCS_MESSAGE attribute per property in declaration order, except CostDept, which it
 * does not write. ItemRefueled, CompanyCode and Currency are passed on as nullable values, but
 * Filled is turned into text here.
 */
using System;
using System.Xml.Serialization;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    [Serializable]
    [DcsMessage(121, DcsMessageType.Query)]
    [XmlRoot("DCS_MESSAGE")]
    public class EndRefuelingMessage : DcsMessage, IEndMessageWithStart, IHasRouteUniqueIdReference, IHasShift,
        IHasRemarks, IXmlSerializable, IJsonSerializable
    {
        public int? XCoord { get; set; }
        public int? YCoord { get; set; }
        public int? OdoMeter { get; set; }
        public string Shift { get; set; }
        public int? RouteUniqueIdReference { get; set; }
        public int? OrderUniqueIdReference { get; set; }
        public int? ShiftSequence { get; set; }
        public string CostDept { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public ItemRefueled? ItemRefueled { get; set; }
        public CompanyCode? CompanyCode { get; set; }
        public string CompanyName { get; set; }
        public int? FuelType { get; set; }
        public int? Litres { get; set; }
        public Currency? Currency { get; set; }
        public int? Amount { get; set; }
        public string Remarks { get; set; }
        public string PayMethod { get; set; }
        /// <summary>
        /// WriteXml casts Filled to char, so the text written is the character whose code equals
        /// the member's value; a member with value 49 writes "1".
        /// </summary>
        public Filled? Filled { get; set; }
        public int? AdblueLitres { get; set; }

        void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
        }

        void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("SHIFT", Shift);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            // Unlike EndMiscelleneousActionsMessage, this message writes SHIFT_SEQUENCE.
            writer.WriteAttribute("SHIFT_SEQUENCE", ShiftSequence);
            writer.WriteAttribute("START_TIME", StartTime);
            writer.WriteAttribute("END_TIME", EndTime);
            writer.WriteAttribute("ITEM_REFUELED", ItemRefueled);
            writer.WriteAttribute("COMPANY_CODE", CompanyCode);
            writer.WriteAttribute("COMPANY_NAME", CompanyName);
            writer.WriteAttribute("FUEL_TYPE", FuelType);
            writer.WriteAttribute("LITRES", Litres);
            writer.WriteAttribute("CURRENCY", Currency);
            writer.WriteAttribute("AMOUNT", Amount);
            writer.WriteAttribute("REMARKS", Remarks);
            writer.WriteAttribute("PAY_METHOD", PayMethod);
            // Filled goes as its character, "1" or "2"
            writer.WriteAttribute("FILLED", Filled == null ? null : ((char)Filled.Value).ToString());
            writer.WriteAttribute("ADBLUE_LITRES", AdblueLitres);
        }

        void IJsonSerializable.ReadJson(Newtonsoft.Json.JsonReader reader)
        {
        }

        void IJsonSerializable.WriteJson(Newtonsoft.Json.JsonWriter writer)
        {
        }
    }
}

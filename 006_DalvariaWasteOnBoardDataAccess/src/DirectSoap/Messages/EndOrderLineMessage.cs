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
        }

        void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
        }

        void IJsonSerializable.ReadJson(Newtonsoft.Json.JsonReader reader)
        {
        }

        void IJsonSerializable.WriteJson(Newtonsoft.Json.JsonWriter writer)
        {
        }
    }
}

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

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
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string weighTicketNumber;
        
        /// <summary>
        /// The field is spelled swtch because switch is a reserved C# keyword. The public property
        /// can still be called Switch, since C# is case-sensitive.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? swtch;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? weight;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? orderLineUniqueIdReference;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string container;
        
        /// <summary>
        /// Nullable enum, so a missing manual indicator is not read as the enum's default member.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private WeighDataManual? manual;

        public int? XCoord
        {
            set {}
        }

        public int? YCoord
        {
            set {}
        }

        public int? OdoMeter
        {
            set {}
        }

        public int? RouteUniqueIdReference
        {
            set {}
        }

        public int? OrderUniqueIdReference
        {
            set {}
        }

        public int? SequenceNumber
        {
            set {}
        }

        public DateTime? Weightime
        {
            set {}
        }

        public string WeighTicketNumber
        {
            set {}
        }

        public int? Switch
        {
            set {}
        }

        public int? Weight
        {
            set {}
        }

        public int? OrderLineUniqueIdReference
        {
            set {}
        }

        public string Container
        {
            set {}
        }

        public WeighDataManual? Manual
        {
            set {}
        }

        #region IXmlSerializable Members

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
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

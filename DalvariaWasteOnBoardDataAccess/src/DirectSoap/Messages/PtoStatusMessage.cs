/*
 * Holds a status report with a percentage, a solution name, an optional time and a coordinate
 * pair. It is serializable, uses DCS_MESSAGE as its XML root element and is registered as message
 * 701 of the query type. The properties only read and write their fields, and every value may be
 * null.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Xml;
using Newtonsoft.Json;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    [Serializable]
    [XmlRoot("DCS_MESSAGE")]
    [DcsMessage(701, DcsMessageType.Query)]
    public class PtoStatusMessage : DcsMessage, IXmlSerializable, IJsonSerializable
    {
        /// <summary>
        /// Backing fields are hidden from the debugger, so each value shows once, under its
        /// property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? percentageOk;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string solutionName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? xCoord;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? yCoord;

        /// <summary>
        /// No range check is applied, so any int or null is stored as given.
        /// </summary>
        public int? PercentageOk
        {
            get
            {
                return this.percentageOk;
            }
            set
            {
                this.percentageOk = value;
            }
        }

        public string SolutionName
        {
            get
            {
                return this.solutionName;
            }
            set
            {
                this.solutionName = value;
            }
        }

        /// <summary>
        /// Auto-property with no explicit field; null leaves the time unset.
        /// </summary>
        public DateTime? Time { get; set; }

        public int? XCoord
        {
            get
            {
                return this.xCoord;
            }
            set
            {
                this.xCoord = value;
            }
        }

        public int? YCoord
        {
            get
            {
                return this.yCoord;
            }
            set
            {
                this.yCoord = value;
            }
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
        }

        void IJsonSerializable.ReadJson(JsonReader reader)
        {
        }
        
        void IJsonSerializable.WriteJson(JsonWriter writer)
        {
        }
    }
}

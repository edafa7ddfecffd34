/*
 * Describes a query-type message, registered under number 124 through the DcsMessage attribute,
 * that carries a position, odometer reading, shift, route and order references, cost department,
 * start time and a reason. Each value sits in a nullable field behind a plain get/set property, so
 * an unset value stays null rather than zero. XML output goes through the explicit
 * IXmlSerializable.WriteXml. That method first calls the inherited StartWrite and then writes each
 * property as an attribute in a fixed order. The read and JSON methods have empty bodies.
 */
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

    [Serializable]
    [XmlRoot("DCS_MESSAGE")]
    [DcsMessage(124, DcsMessageType.Query)]
    public class StartWaitingMessage : DcsMessage, IStartMessage, IHasRouteUniqueIdReference, IHasShift, IXmlSerializable, IJsonSerializable, IStartEndMessage, ICoordinateMessage, IDcsMessage
    {
        /// <summary>
        /// Every backing field in these messages is hidden from debugger windows, so only the
        /// matching public property shows while stepping.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? xCoord;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? yCoord;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? odoMeter;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string shift;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? routeUniqueIdReference;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? orderUniqueIdReference;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? shiftSequence;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string costDept;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? startTime;
        
        /// <summary>
        /// Kept as a plain int? here, whereas WaitReasonMessage types its reason as the ReasonType
        /// enum, so moving a value between the two needs a cast.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? reasonType;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string otherReason;

        public int? XCoord
        {
            get { return xCoord; } set { xCoord = value; }
        }

        public int? YCoord
        {
            get { return yCoord; } set { yCoord = value; }
        }

        public int? OdoMeter
        {
            get { return odoMeter; } set { odoMeter = value; }
        }

        public string Shift
        {
            get { return shift; } set { shift = value; }
        }

        public int? RouteUniqueIdReference
        {
            get { return routeUniqueIdReference; } set { routeUniqueIdReference = value; }
        }

        public int? OrderUniqueIdReference
        {
            get { return orderUniqueIdReference; } set { orderUniqueIdReference = value; }
        }

        public int? ShiftSequence
        {
            get { return shiftSequence; } set { shiftSequence = value; }
        }

        public string CostDept
        {
            get { return costDept; } set { costDept = value; }
        }

        public DateTime? StartTime
        {
            get { return startTime; } set { startTime = value; }
        }

        public int? ReasonType
        {
            get { return reasonType; } set { reasonType = value; }
        }

        public string OtherReason
        {
            get { return otherReason; } set { otherReason = value; }
        }

        #region IXmlSerializable Members

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
        }

        /// <summary>
        /// Explicit implementation, so it is reached only through an IXmlSerializable reference,
        /// such as the one XmlSerializer uses, and is not a public member of the class.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // Runs the inherited step before any attribute is added; XmlWriter accepts attributes
            // only while no child content has been written to the current element.
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("SHIFT", Shift);
            // Attribute names differ from property names: RouteUniqueIdReference is written as
            // ROUTE_UNIQUE_ID and OrderUniqueIdReference as ORDER_UNIQUE_ID. Renaming a property
            // leaves the XML unchanged, but editing these strings changes it.
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("SHIFT_SEQUENCE", ShiftSequence);
            writer.WriteAttribute("COST_DEPT", CostDept);
            writer.WriteAttribute("START_TIME", StartTime);
            writer.WriteAttribute("REASON_TYPE", ReasonType);
            writer.WriteAttribute("OTHER_REASON", OtherReason);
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

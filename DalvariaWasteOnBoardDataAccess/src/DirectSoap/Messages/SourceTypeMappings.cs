/*
 * Defines eight message types that derive from DcsMessage and share the XML root name DCS_MESSAGE;
 * each class carries its own number in DcsMessageAttribute, and all eight are marked
 * DcsMessageType.Query. Each type holds its data in nullable auto-properties: coordinates,
 * odometer, route and order references, a time, and a few values specific to that message. Where
 * an XML body is written out, WriteXml first calls the base StartWrite and then emits each
 * property as a named attribute. Where one is read in, ReadXml first calls the base StartRead and
 * then fills each property from the attribute with the same name, so a value survives a round trip
 * only if both methods use the same string. Null values go to the attribute helpers unchanged, and
 * the one decimal is converted to culture-invariant text before it is written.
 */
namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Xml;
    using Newtonsoft.Json;
    using Dalvaria.WasteOnBoard.DataAccess.DirectSoap;
    
    
    /// <summary>
    /// All message classes here share the root element name DCS_MESSAGE, so the root element alone
    /// never tells one message type from another when reading XML.
    /// </summary>
    [System.SerializableAttribute()]
    [DcsMessageAttribute(11, DcsMessageType.Query)]
    [System.Xml.Serialization.XmlRootAttribute("DCS_MESSAGE")]
    public class EndRouteMessage : DcsMessage, IEndMessage, IHasRouteUniqueIdReference, System.Xml.Serialization.IXmlSerializable, IJsonSerializable, IStartEndMessage, ICoordinateMessage, IDcsMessage {
        
        /// <summary>
        /// Backing fields are hidden from the debugger so that only the public properties show up
        /// when inspecting a message.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> xcoordField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> ycoordField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> odometerField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> routeUniqueIdReferenceField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> orderUniqueIdReferenceField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string reasonNotField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> emptyingField;
        
        /// <summary>
        /// Static, so one table is shared by every instance of this class, and any change to it
        /// affects all of them. It maps names to int values.
        /// </summary>
        private static Dictionary<string, int> Elements;
        
        /// <summary>
        /// Static and shared by all instances, like Elements, but it holds the names used on the
        /// JSON side.
        /// </summary>
        private static Dictionary<string, int> JsonProperties;
        
        /// <summary>
        /// Nullable, so a message can be built without a position. The value travels as the integer
        /// XCOORD attribute, and WriteAttribute decides how a null is written.
        /// </summary>
        public System.Nullable<int> XCoord {
            get; set;
        }
        
        public System.Nullable<int> YCoord {
            get; set;
        }
        
        /// <summary>
        /// Travels as ODOMETER. The wire name comes only from the string literals in ReadXml and
        /// WriteXml, so renaming this property does not change the XML.
        /// </summary>
        public System.Nullable<int> OdoMeter {
            get; set;
        }
        
        /// <summary>
        /// Sent and read as ROUTE_UNIQUE_ID, without the Reference suffix. Changing that string in
        /// only one of ReadXml or WriteXml would make this value come back null or be lost after a
        /// round trip.
        /// </summary>
        public System.Nullable<int> RouteUniqueIdReference {
            get; set;
        }
        
        /// <summary>
        /// Paired with ORDER_UNIQUE_ID in the same way that RouteUniqueIdReference is paired with
        /// ROUTE_UNIQUE_ID.
        /// </summary>
        public System.Nullable<int> OrderUniqueIdReference {
            get; set;
        }
        
        /// <summary>
        /// A nullable DateTime, so a message created in code can leave the end time unset. It is
        /// read through ReadDateTimeAttribute from END_TIME.
        /// </summary>
        public System.Nullable<System.DateTime> EndTime {
            get; set;
        }
        
        /// <summary>
        /// A plain string written as REASON_NOT. A string reference can already be null, so unlike
        /// the numeric properties it needs no Nullable wrapper.
        /// </summary>
        public string ReasonNot {
            get; set;
        }
        
        /// <summary>
        /// Carried as the EMPTYING attribute as a nullable int, alongside the coordinates and
        /// references.
        /// </summary>
        public System.Nullable<int> Emptying {
            get; set;
        }
        
        /// <summary>
        /// This is an explicit interface implementation, so it can only be called through an
        /// IXmlSerializable reference, not on an EndRouteMessage variable directly. The fields travel
        /// as attributes of the message element, under the names ReadXml reads.
        /// </summary>
        void System.Xml.Serialization.IXmlSerializable.ReadXml(XmlReader reader)
        {
            // StartRead hands the reader to the DcsMessage base before any attribute is read. All
            // three StartRead calls here pass false as the second argument.
            StartRead(reader, false);
            // Attributes are read by name, and XML attributes have no order, so these lines could
            // be reordered. What must stay in step is each name string with the one WriteXml uses;
            // XCOORD, for example, appears in both places.
            XCoord = reader.ReadNullableIntAttribute("XCOORD");
            YCoord = reader.ReadNullableIntAttribute("YCOORD");
            OdoMeter = reader.ReadNullableIntAttribute("ODOMETER");
            // ROUTE_UNIQUE_ID fills RouteUniqueIdReference, and the next line fills
            // OrderUniqueIdReference from ORDER_UNIQUE_ID. The property names and attribute names
            // differ on purpose and must not be aligned in one place only.
            RouteUniqueIdReference = reader.ReadNullableIntAttribute("ROUTE_UNIQUE_ID");
            OrderUniqueIdReference = reader.ReadNullableIntAttribute("ORDER_UNIQUE_ID");
            // END_TIME uses the date-time reader, not the integer one, so the attribute text must
            // be in a form that ReadDateTimeAttribute parses.
            EndTime = reader.ReadDateTimeAttribute("END_TIME");
            ReasonNot = reader.ReadStringAttribute("REASON_NOT");
            Emptying = reader.ReadNullableIntAttribute("EMPTYING");
        }

        void System.Xml.Serialization.IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // StartWrite runs first so the base class can open the message before any attribute is
            // written. With XmlWriter, attributes can only be added while the current start tag is
            // still open, so any child content written before these calls would make them fail.
            StartWrite(writer);
            // Writes the same eight names that ReadXml reads, so a message written here reads back
            // with every property in place. A new property needs a line both here and in ReadXml.
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            // EndTime is passed as a nullable DateTime, and the text WriteAttribute produces for
            // it must be text that ReadDateTimeAttribute accepts when it is read back.
            writer.WriteAttribute("END_TIME", EndTime);
            writer.WriteAttribute("REASON_NOT", ReasonNot);
            writer.WriteAttribute("EMPTYING", Emptying);
        }
        
        /// <summary>
        /// This is an explicit interface implementation, so callers must cast to IJsonSerializable
        /// to read or write JSON.
        /// </summary>
        void IJsonSerializable.ReadJson(JsonReader reader) {
        }
        
        void IJsonSerializable.WriteJson(JsonWriter writer) {
        }
    }
    /// <summary>
    /// EndShiftMessage carries the start and the end of a shift: two times, two odometer inputs and
    /// the current odometer. It also holds free remarks and a TruckFull state, and implements
    /// IEndMessageWithStart as well as IEndMessage.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("DCS_MESSAGE")]
    [DcsMessageAttribute(119, DcsMessageType.Query)]
    public class EndShiftMessage : DcsMessage, IEndMessageWithStart, IHasRemarks, System.Xml.Serialization.IXmlSerializable, IJsonSerializable, IEndMessage, IStartEndMessage, ICoordinateMessage, IDcsMessage {
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> xcoordField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> ycoordField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> odometerField;
        
        /// <summary>
        /// Backs a property whose public name is OdoInput, so searching for the property name will
        /// not find this field.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> licenceMeterField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string remarksField;
        
        /// <summary>
        /// TruckFull is a nullable value type, so null is different from any defined TruckFull
        /// value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<TruckFull> truckFullField;
        
        /// <summary>
        /// Backs StartOdoInput, and its name differs from the property name in the same way as
        /// licenceMeterField.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> startLicenceMeterField;
        
        private static Dictionary<string, int> Elements;
        
        private static Dictionary<string, int> JsonProperties;
        
        /// <summary>
        /// The three position and odometer properties at the top of this class match those of
        /// EndRouteMessage in name and type. They are sent under the same attribute names: XCOORD,
        /// YCOORD and ODOMETER.
        /// </summary>
        public System.Nullable<int> XCoord {
            get; set;
        }
        
        public System.Nullable<int> YCoord {
            get; set;
        }
        
        public System.Nullable<int> OdoMeter {
            get; set;
        }
        
        /// <summary>
        /// The public name differs from the field name (licenceMeterField), so keep both in mind
        /// when renaming either one.
        /// </summary>
        public System.Nullable<int> OdoInput {
            get; set;
        }
        
        /// <summary>
        /// Together with EndTime, this lets one end-shift message describe the whole shift. The two
        /// values are read from START_TIME and END_TIME.
        /// </summary>
        public System.Nullable<System.DateTime> StartTime {
            get; set;
        }
        
        public System.Nullable<System.DateTime> EndTime {
            get; set;
        }
        
        /// <summary>
        /// Free text sent as REMARKS. A null here reaches WriteAttribute unchanged.
        /// </summary>
        public string Remarks {
            get; set;
        }
        
        /// <summary>
        /// The property has the same name as its enum type. Inside this class, TruckFull used as an
        /// expression means the property, and TruckFull used as a type argument means the enum.
        /// </summary>
        public System.Nullable<TruckFull> TruckFull {
            get; set;
        }
        
        /// <summary>
        /// Read from START_ODO_INPUT. Its end-of-shift counterpart, OdoInput, is read from
        /// ODO_INPUT, and both are separate from the ODOMETER reading.
        /// </summary>
        public System.Nullable<int> StartOdoInput {
            get; set;
        }
        
        /// <summary>
        /// The fields travel as attributes of the message element, under the names ReadXml reads.
        /// </summary>
        void System.Xml.Serialization.IXmlSerializable.ReadXml(XmlReader reader)
        {
            // Same base call and argument as in the other ReadXml bodies. It runs before any
            // property is assigned.
            StartRead(reader, false);
            XCoord = reader.ReadNullableIntAttribute("XCOORD");
            YCoord = reader.ReadNullableIntAttribute("YCOORD");
            OdoMeter = reader.ReadNullableIntAttribute("ODOMETER");
            // ODO_INPUT and, further down, START_ODO_INPUT are separate attributes from ODOMETER,
            // so one message can carry three odometer-related values.
            OdoInput = reader.ReadNullableIntAttribute("ODO_INPUT");
            StartTime = reader.ReadDateTimeAttribute("START_TIME");
            EndTime = reader.ReadDateTimeAttribute("END_TIME");
            Remarks = reader.ReadStringAttribute("REMARKS");
            // ReadNullableEnum<TruckFull> turns the TRUCK_FULL attribute into the enum. Because
            // TruckFull sits in a type-argument position, C# resolves it to the enum type and not
            // to the property of the same name.
            TruckFull = reader.ReadNullableEnum<TruckFull>("TRUCK_FULL");
            StartOdoInput = reader.ReadNullableIntAttribute("START_ODO_INPUT");
        }

        void System.Xml.Serialization.IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // As in EndRouteMessage, the base must write its part before these attributes, while
            // the start tag is still open.
            StartWrite(writer);
            // Writes the nine names that ReadXml reads, in the same order. Keeping the two lists
            // identical is what lets every property survive a round trip.
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ODO_INPUT", OdoInput);
            writer.WriteAttribute("START_TIME", StartTime);
            writer.WriteAttribute("END_TIME", EndTime);
            writer.WriteAttribute("REMARKS", Remarks);
            // TruckFull goes out as a nullable enum. Whatever text WriteAttribute produces for it
            // has to be text that ReadNullableEnum accepts when the message is read back.
            writer.WriteAttribute("TRUCK_FULL", TruckFull);
            writer.WriteAttribute("START_ODO_INPUT", StartOdoInput);
        }
        
        void IJsonSerializable.ReadJson(JsonReader reader) {
        }
        
        void IJsonSerializable.WriteJson(JsonWriter writer) {
        }
    }
    /// <summary>
    /// EndWaitingMessage adds shift data (Shift, ShiftSequence, CostDept), start and end times, and
    /// a reason, given either as the ReasonType code or as OtherReason text. It implements
    /// IHasShift alongside the end-message interfaces.
    /// </summary>
    [System.SerializableAttribute()]
    [DcsMessageAttribute(125, DcsMessageType.Query)]
    [System.Xml.Serialization.XmlRootAttribute("DCS_MESSAGE")]
    public class EndWaitingMessage : DcsMessage, IEndMessageWithStart, IHasRouteUniqueIdReference, IHasShift, System.Xml.Serialization.IXmlSerializable, IJsonSerializable, IEndMessage, IStartEndMessage, ICoordinateMessage, IDcsMessage {
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> xcoordField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> ycoordField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> odometerField;
        
        /// <summary>
        /// Shift is a string while ShiftSequence is a nullable int, so they are handled as two
        /// separate values.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string shiftField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> routeUniqueIdReferenceField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> orderUniqueIdReferenceField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> shiftSequenceField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string costDeptField;
        
        /// <summary>
        /// A nullable int code. OtherReason holds free text as a separate string.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> reasonTypeField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string otherReasonField;
        
        private static Dictionary<string, int> Elements;
        
        private static Dictionary<string, int> JsonProperties;
        
        public System.Nullable<int> XCoord {
            get; set;
        }
        
        public System.Nullable<int> YCoord {
            get; set;
        }
        
        public System.Nullable<int> OdoMeter {
            get; set;
        }
        
        /// <summary>
        /// A string shift name, sent as SHIFT. Its numeric counterpart is ShiftSequence.
        /// </summary>
        public string Shift {
            get; set;
        }
        
        public System.Nullable<int> RouteUniqueIdReference {
            get; set;
        }
        
        public System.Nullable<int> OrderUniqueIdReference {
            get; set;
        }
        
        /// <summary>
        /// Sent as SHIFT_SEQUENCE. It is nullable, so a message can name a shift without giving its
        /// sequence number.
        /// </summary>
        public System.Nullable<int> ShiftSequence {
            get; set;
        }
        
        /// <summary>
        /// Cost department text, sent as COST_DEPT.
        /// </summary>
        public string CostDept {
            get; set;
        }
        
        /// <summary>
        /// StartTime and EndTime together bound the waiting period. They are written as START_TIME
        /// and END_TIME, the same names EndShiftMessage uses.
        /// </summary>
        public System.Nullable<System.DateTime> StartTime {
            get; set;
        }
        
        public System.Nullable<System.DateTime> EndTime {
            get; set;
        }
        
        /// <summary>
        /// Sent as REASON_TYPE, an integer code. Free text for the reason goes separately in
        /// OTHER_REASON.
        /// </summary>
        public System.Nullable<int> ReasonType {
            get; set;
        }
        
        public string OtherReason {
            get; set;
        }
        
        void System.Xml.Serialization.IXmlSerializable.ReadXml(XmlReader reader) {
        }
        
        void System.Xml.Serialization.IXmlSerializable.WriteXml(XmlWriter writer) {
            // The base writes its part first, and then the twelve attributes follow while the
            // start tag is still open.
            StartWrite(writer);
            // Writes one attribute for each of the twelve public properties, in the order they are
            // declared. A property added to this class is not sent unless a line for it is added
            // here.
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            // Shift is a string and goes through the string overload of WriteAttribute.
            // ShiftSequence below goes through the nullable int one.
            writer.WriteAttribute("SHIFT", Shift);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("SHIFT_SEQUENCE", ShiftSequence);
            writer.WriteAttribute("COST_DEPT", CostDept);
            writer.WriteAttribute("START_TIME", StartTime);
            writer.WriteAttribute("END_TIME", EndTime);
            // REASON_TYPE and OTHER_REASON are both written, so a message can carry a code, text,
            // both or neither.
            writer.WriteAttribute("REASON_TYPE", ReasonType);
            writer.WriteAttribute("OTHER_REASON", OtherReason);
        }
        
        void IJsonSerializable.ReadJson(JsonReader reader) {
        }
        
        void IJsonSerializable.WriteJson(JsonWriter writer) {
        }
    }
    /// <summary>
    /// EuralRequestMessage carries the shared position, odometer and route and order references,
    /// and adds only RequestTime.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("DCS_MESSAGE")]
    [DcsMessageAttribute(19, DcsMessageType.Query)]
    public class EuralRequestMessage : DcsMessage, IHasRouteUniqueIdReference, ICoordinateMessage, System.Xml.Serialization.IXmlSerializable, IJsonSerializable, IDcsMessage {
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> xcoordField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> ycoordField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> odometerField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> routeUniqueIdReferenceField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> orderUniqueIdReferenceField;
        
        private static Dictionary<string, int> Elements;
        
        private static Dictionary<string, int> JsonProperties;
        
        public System.Nullable<int> XCoord {
            get; set;
        }
        
        public System.Nullable<int> YCoord {
            get; set;
        }
        
        public System.Nullable<int> OdoMeter {
            get; set;
        }
        
        /// <summary>
        /// The same reference pair that the other messages carry, which is required by
        /// IHasRouteUniqueIdReference in the class declaration.
        /// </summary>
        public System.Nullable<int> RouteUniqueIdReference {
            get; set;
        }
        
        public System.Nullable<int> OrderUniqueIdReference {
            get; set;
        }
        
        /// <summary>
        /// The only time value in this message. It is nullable like the times in the other
        /// messages.
        /// </summary>
        public System.Nullable<System.DateTime> RequestTime {
            get; set;
        }
        
        void System.Xml.Serialization.IXmlSerializable.ReadXml(XmlReader reader) {
        }
        
        void System.Xml.Serialization.IXmlSerializable.WriteXml(XmlWriter writer) {
        }
        
        void IJsonSerializable.ReadJson(JsonReader reader) {
        }
        
        void IJsonSerializable.WriteJson(JsonWriter writer) {
        }
    }
    /// <summary>
    /// ExtraWasteMessage adds a time and a decimal ExtraWaste amount to the shared position,
    /// odometer and reference properties.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("DCS_MESSAGE")]
    [DcsMessageAttribute(17, DcsMessageType.Query)]
    public class ExtraWasteMessage : DcsMessage, IHasRouteUniqueIdReference, ICoordinateMessage, System.Xml.Serialization.IXmlSerializable, IJsonSerializable, IDcsMessage {
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> xcoordField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> ycoordField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> odometerField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> routeUniqueIdReferenceField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> orderUniqueIdReferenceField;
        
        /// <summary>
        /// A nullable decimal, so fractional amounts keep their exact decimal value rather than
        /// being rounded as a binary floating-point number would be.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<decimal> extraWasteField;
        
        private static Dictionary<string, int> Elements;
        
        private static Dictionary<string, int> JsonProperties;
        
        public System.Nullable<int> XCoord {
            get; set;
        }
        
        public System.Nullable<int> YCoord {
            get; set;
        }
        
        public System.Nullable<int> OdoMeter {
            get; set;
        }
        
        public System.Nullable<int> RouteUniqueIdReference {
            get; set;
        }
        
        public System.Nullable<int> OrderUniqueIdReference {
            get; set;
        }
        
        /// <summary>
        /// This message names its time Time and writes it as TIME, not END_TIME, so helpers that
        /// search for END_TIME will not see it.
        /// </summary>
        public System.Nullable<System.DateTime> Time {
            get; set;
        }
        
        /// <summary>
        /// The only decimal that WriteXml converts by hand. How it is turned into text is explained
        /// at the EXTRA_WASTE write.
        /// </summary>
        public System.Nullable<decimal> ExtraWaste {
            get; set;
        }
        
        void System.Xml.Serialization.IXmlSerializable.ReadXml(XmlReader reader) {
            ReadXml(reader);
        }
        
        /// <summary>
        /// The fields travel as attributes of the message element (the quantity in cubic metres).
        /// </summary>
        void System.Xml.Serialization.IXmlSerializable.WriteXml(XmlWriter writer) {
            // The base writes its part first, and then the seven attributes follow while the start
            // tag is still open.
            StartWrite(writer);
            // The first six writes pass the values as they are. Only EXTRA_WASTE is converted to a
            // string before the call.
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("TIME", Time);
            // XmlConvert.ToString ignores the current culture, so 12.5m is written as "12.5" even
            // where the culture would show "12,5". When ExtraWaste is null, the conditional gives
            // a null string, and the string overload of WriteAttribute decides what is written.
            writer.WriteAttribute("EXTRA_WASTE", ExtraWaste == null ? null : XmlConvert.ToString(ExtraWaste.Value));
        }
        
        void IJsonSerializable.ReadJson(JsonReader reader) {
        }
        
        void IJsonSerializable.WriteJson(JsonWriter writer) {
        }
    }
    /// <summary>
    /// FuelDataMessage carries the same shift data as EndWaitingMessage (Shift, ShiftSequence,
    /// CostDept) plus a time and two decimal values, Litres and TypeFuel.
    /// </summary>
    [System.SerializableAttribute()]
    [DcsMessageAttribute(600, DcsMessageType.Query)]
    [System.Xml.Serialization.XmlRootAttribute("DCS_MESSAGE")]
    public class FuelDataMessage : DcsMessage, IHasRouteUniqueIdReference, IHasShift, ICoordinateMessage, System.Xml.Serialization.IXmlSerializable, IJsonSerializable, IDcsMessage {
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> xcoordField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> ycoordField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> odometerField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string shiftField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> routeUniqueIdReferenceField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> orderUniqueIdReferenceField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> shiftSequenceField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string costDeptField;
        
        /// <summary>
        /// Litres is a nullable decimal, so fractional quantities keep their exact decimal value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<decimal> litresField;
        
        /// <summary>
        /// TypeFuel is also typed as a nullable decimal, not as an int or an enum, so any code that
        /// reads it must expect a decimal.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<decimal> typeFuelField;
        
        private static Dictionary<string, int> Elements;
        
        private static Dictionary<string, int> JsonProperties;
        
        public System.Nullable<int> XCoord {
            get; set;
        }
        
        public System.Nullable<int> YCoord {
            get; set;
        }
        
        public System.Nullable<int> OdoMeter {
            get; set;
        }
        
        /// <summary>
        /// Shift name as a string, the same as EndWaitingMessage.Shift. This class also implements
        /// IHasShift.
        /// </summary>
        public string Shift {
            get; set;
        }
        
        public System.Nullable<int> RouteUniqueIdReference {
            get; set;
        }
        
        public System.Nullable<int> OrderUniqueIdReference {
            get; set;
        }
        
        /// <summary>
        /// The numeric shift sequence. It is nullable and separate from the Shift string.
        /// </summary>
        public System.Nullable<int> ShiftSequence {
            get; set;
        }
        
        public string CostDept {
            get; set;
        }
        
        /// <summary>
        /// As in ExtraWasteMessage, the time is named Time, not StartTime or EndTime.
        /// </summary>
        public System.Nullable<System.DateTime> Time {
            get; set;
        }
        
        /// <summary>
        /// A decimal quantity, so a value such as 42.75 keeps its exact digits.
        /// </summary>
        public System.Nullable<decimal> Litres {
            get; set;
        }
        
        /// <summary>
        /// Typed as a decimal like Litres, so code that sets or reads it must supply or expect a
        /// decimal and not an integer code.
        /// </summary>
        public System.Nullable<decimal> TypeFuel {
            get; set;
        }
        
        void System.Xml.Serialization.IXmlSerializable.ReadXml(XmlReader reader) {
        }
        
        void System.Xml.Serialization.IXmlSerializable.WriteXml(XmlWriter writer) {
        }
        
        void IJsonSerializable.ReadJson(JsonReader reader) {
        }
        
        void IJsonSerializable.WriteJson(JsonWriter writer) {
        }
    }
    /// <summary>
    /// GpsLocationMessage carries a position, odometer, references, a time and a speed. Its ReadXml
    /// and WriteXml use the same seven attribute names.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("DCS_MESSAGE")]
    [DcsMessageAttribute(51, DcsMessageType.Query)]
    public class GpsLocationMessage : DcsMessage, IHasRouteUniqueIdReference, ICoordinateMessage, System.Xml.Serialization.IXmlSerializable, IJsonSerializable, IDcsMessage {
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> xcoordField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> ycoordField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> odometerField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> routeUniqueIdReferenceField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> orderUniqueIdReferenceField;
        
        /// <summary>
        /// Speed is a nullable int, so fractional speeds cannot be stored in it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> speedField;
        
        private static Dictionary<string, int> Elements;
        
        private static Dictionary<string, int> JsonProperties;
        
        public System.Nullable<int> XCoord {
            get; set;
        }
        
        public System.Nullable<int> YCoord {
            get; set;
        }
        
        public System.Nullable<int> OdoMeter {
            get; set;
        }
        
        public System.Nullable<int> RouteUniqueIdReference {
            get; set;
        }
        
        public System.Nullable<int> OrderUniqueIdReference {
            get; set;
        }
        
        /// <summary>
        /// Written and read as TIME, the same attribute name ExtraWasteMessage uses for its time.
        /// </summary>
        public System.Nullable<System.DateTime> Time {
            get; set;
        }
        
        /// <summary>
        /// An integer speed, so a speed of 42.6 cannot be stored here and must be rounded before it
        /// is assigned.
        /// </summary>
        public System.Nullable<int> Speed {
            get; set;
        }
        
        /// <summary>
        /// The fields travel as attributes of the message element, under the names ReadXml reads.
        /// </summary>
        void System.Xml.Serialization.IXmlSerializable.ReadXml(XmlReader reader)
        {
            // Same base call and false argument as the other ReadXml bodies. It runs before any
            // property is assigned.
            StartRead(reader, false);
            // Each line fills one property from the attribute named in it. The names must match
            // those in WriteXml below for a round trip to keep every value.
            XCoord = reader.ReadNullableIntAttribute("XCOORD");
            YCoord = reader.ReadNullableIntAttribute("YCOORD");
            OdoMeter = reader.ReadNullableIntAttribute("ODOMETER");
            RouteUniqueIdReference = reader.ReadNullableIntAttribute("ROUTE_UNIQUE_ID");
            OrderUniqueIdReference = reader.ReadNullableIntAttribute("ORDER_UNIQUE_ID");
            // The time is read with the date-time reader from TIME, not from END_TIME.
            Time = reader.ReadDateTimeAttribute("TIME");
            // SPEED is read as a nullable int, matching the type of the Speed property.
            Speed = reader.ReadNullableIntAttribute("SPEED");
        }

        void System.Xml.Serialization.IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // The base writes its part first, and then the seven attributes follow while the start
            // tag is still open.
            StartWrite(writer);
            // Writes the same seven names, in the same order, that ReadXml reads.
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("TIME", Time);
            // Speed is passed as a nullable int, so the integer overload of WriteAttribute
            // produces its text, as it does for the coordinates.
            writer.WriteAttribute("SPEED", Speed);
        }
        
        void IJsonSerializable.ReadJson(JsonReader reader) {
        }
        
        void IJsonSerializable.WriteJson(JsonWriter writer) {
        }
    }
    /// <summary>
    /// LocationMessage carries the shared position and references, an EndTime and a
    /// ServiceAddressUniqueId. Like EndRouteMessage, it implements IEndMessage and
    /// IStartEndMessage.
    /// </summary>
    [System.SerializableAttribute()]
    [DcsMessageAttribute(48, DcsMessageType.Query)]
    [System.Xml.Serialization.XmlRootAttribute("DCS_MESSAGE")]
    public class LocationMessage : DcsMessage, IEndMessage, IHasRouteUniqueIdReference, System.Xml.Serialization.IXmlSerializable, IJsonSerializable, IStartEndMessage, ICoordinateMessage, IDcsMessage {
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> xcoordField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> ycoordField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> odometerField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> routeUniqueIdReferenceField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> orderUniqueIdReferenceField;
        
        /// <summary>
        /// ServiceAddressUniqueId is the only address reference among these messages. It sits
        /// alongside the route and order references rather than replacing them.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> serviceAddressUniqueIdField;
        
        private static Dictionary<string, int> Elements;
        
        private static Dictionary<string, int> JsonProperties;
        
        public System.Nullable<int> XCoord {
            get; set;
        }
        
        public System.Nullable<int> YCoord {
            get; set;
        }
        
        public System.Nullable<int> OdoMeter {
            get; set;
        }
        
        /// <summary>
        /// The same route and order reference pair as in the other messages, required by
        /// IHasRouteUniqueIdReference.
        /// </summary>
        public System.Nullable<int> RouteUniqueIdReference {
            get; set;
        }
        
        public System.Nullable<int> OrderUniqueIdReference {
            get; set;
        }
        
        /// <summary>
        /// Named EndTime, like the end time in EndRouteMessage, which fits this class also
        /// implementing IEndMessage.
        /// </summary>
        public System.Nullable<System.DateTime> EndTime {
            get; set;
        }
        
        /// <summary>
        /// Nullable like the other ids, so a location without a known service address can leave
        /// this as null.
        /// </summary>
        public System.Nullable<int> ServiceAddressUniqueId {
            get; set;
        }
        
        void System.Xml.Serialization.IXmlSerializable.ReadXml(XmlReader reader) {
        }
        
        void System.Xml.Serialization.IXmlSerializable.WriteXml(XmlWriter writer) {
        }
        
        void IJsonSerializable.ReadJson(JsonReader reader) {
        }
        
        void IJsonSerializable.WriteJson(JsonWriter writer) {
        }
    }
}

/*
 * Defines DCS message types for weighing, garage start and end, instructions and documents, each a
 * mutable set of nullable properties that callers fill in before the message is serialized. Every
 * type is tied to a numeric id and a Query or Command kind through its DcsMessage attribute, and
 * all of them share the XmlRoot name DCS_MESSAGE, so the element name alone does not tell one type
 * from another. When XmlSerializer writes one of them it opens the DCS_MESSAGE element and calls
 * the explicit IXmlSerializable.WriteXml. Where that method has a body, it calls the inherited
 * StartWrite and then emits the type's own fields as attributes in a fixed order. Marker
 * interfaces such as IHasRouteUniqueIdReference and IHasWasteFlowNumber let other code read shared
 * references without knowing the concrete message type.
 */
using System;

using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    [Serializable]
    [System.Xml.Serialization.XmlRoot("DCS_MESSAGE")]
    [DcsMessage(26, DcsMessageType.Query)]
    public partial class WeighingDetailsForRouteMessage : DcsMessage, IStartMessage, IHasRouteUniqueIdReference, IHasWasteFlowNumber, IXmlSerializable, IJsonSerializable
    {
        /// <summary>
        /// XCoord and YCoord form a position pair that goes out as the XCOORD and YCOORD
        /// attributes; both are int?, so a caller can leave either one unset.
        /// </summary>
        public int? XCoord
        {
            get; set;
        }
        public int? YCoord
        {
            get; set;
        }
        public int? OdoMeter
        {
            get; set;
        }
        /// <summary>
        /// RouteUniqueIdReference fulfils IHasRouteUniqueIdReference, so its name and type must
        /// stay as they are.
        /// </summary>
        public int? RouteUniqueIdReference
        {
            get; set;
        }
        /// <summary>
        /// The order reference is written under ORDER_UNIQUE_ID, the same attribute name that the
        /// other weighing and instruction messages use for their order reference.
        /// </summary>
        public int? OrderUniqueIdReference
        {
            get; set;
        }
        public DateTime? StartTime
        {
            get; set;
        }
        public int? Pto1
        {
            get; set;
        }
        public int? Pto2
        {
            get; set;
        }
        /// <summary>
        /// The weigh ticket number is held as text, while the weight itself is an int? and goes out
        /// as the WEIGHT attribute.
        /// </summary>
        public string WeighTicketNumber
        {
            get; set;
        }

        public int? Weight
        {
            get; set;
        }

        /// <summary>
        /// WasteFlowNumber fulfils IHasWasteFlowNumber and is held as a string, not a number.
        /// </summary>
        public string WasteFlowNumber
        {
            get; set;
        }
        public int? UniqueId
        {
            get; set;
        }
        public string FollowUpSheet
        {
            get; set;
        }
        /// <summary>
        /// XmlSerializer has already written the DCS_MESSAGE start tag named by XmlRoot when it
        /// calls this method, and it closes the element afterwards, so this method only adds to
        /// that open element. Because it is an explicit interface member, code can call it only
        /// through an IXmlSerializable reference.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // StartWrite runs first so that whatever the base class writes comes before this
            // type's attributes; XmlWriter accepts attributes only while the start tag is still
            // open, before any child content.
            StartWrite(writer);
            // Attributes appear in the order of these calls, and their names, such as XCOORD or
            // ROUTE_UNIQUE_ID, are the names in the produced XML that any reader of these messages
            // has to agree on.
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            // StartTime is a DateTime?, so the text written for it is whatever the WriteAttribute
            // overload for a nullable DateTime produces.
            writer.WriteAttribute("START_TIME", StartTime);
            writer.WriteAttribute("WEIGH_TICKET_NUMBER", WeighTicketNumber);
            writer.WriteAttribute("WEIGHT", Weight);
            // WASTE_FLOW_NR is written straight from the string property, so its value goes out
            // unchanged, with no conversion to a number.
            writer.WriteAttribute("WASTE_FLOW_NR", WasteFlowNumber);
            writer.WriteAttribute("FOLLOW_UP_SHEET", FollowUpSheet);
        }
        void IJsonSerializable.WriteJson(JsonWriter writer)
        {
        }

    }
    [Serializable]
    [DcsMessage(4, DcsMessageType.Query)]
    [System.Xml.Serialization.XmlRoot("DCS_MESSAGE")]
    public partial class WeighingDetailsWithoutOrderMessage : DcsMessage, IEndMessageWithStart, IHasRouteUniqueIdReference, IHasWasteFlowNumber, IXmlSerializable, IJsonSerializable
    {
        public int? XCoord
        {
            get; set;
        }
        public int? YCoord
        {
            get; set;
        }
        public int? OdoMeter
        {
            get; set;
        }
        public int? RouteUniqueIdReference
        {
            get; set;
        }
        public int? OrderUniqueIdReference
        {
            get; set;
        }
        /// <summary>
        /// This message implements IEndMessageWithStart, so it carries StartTime next to EndTime.
        /// WeighingDetailsForRouteMessage is IStartMessage and carries only StartTime.
        /// </summary>
        public DateTime? StartTime
        {
            get; set;
        }
        /// <summary>
        /// EndTime is the field that sets this message apart from WeighingDetailsForRouteMessage,
        /// which has no end time.
        /// </summary>
        public DateTime? EndTime
        {
            get; set;
        }
        public string WeighTicketNumber
        {
            get; set;
        }

        public int? Weight
        {
            get; set;
        }

        public string WasteFlowNumber
        {
            get; set;
        }
        /// <summary>
        /// Follows the same sequence as WeighingDetailsForRouteMessage.WriteXml, with END_TIME
        /// placed directly after START_TIME; both methods write the shared fields under the same
        /// attribute names.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("START_TIME", StartTime);
            // END_TIME follows START_TIME, so a reader sees the start of the interval before its
            // end.
            writer.WriteAttribute("END_TIME", EndTime);
            writer.WriteAttribute("WEIGH_TICKET_NUMBER", WeighTicketNumber);
            writer.WriteAttribute("WEIGHT", Weight);
            writer.WriteAttribute("WASTE_FLOW_NR", WasteFlowNumber);
        }
        void IJsonSerializable.WriteJson(JsonWriter writer)
        {
        }
    }
    [Serializable]
    [DcsMessage(126, DcsMessageType.Query)]
    [System.Xml.Serialization.XmlRoot("DCS_MESSAGE")]
    public partial class StartGarageMessage : DcsMessage, IStartMessage, IXmlSerializable, IJsonSerializable
    {
        public int? XCoord
        {
            get; set;
        }
        public int? YCoord
        {
            get; set;
        }
        public int? OdoMeter
        {
            get; set;
        }
        /// <summary>
        /// Shift is free text, while ShiftSequence is a separate int? that is written under its own
        /// SHIFT_SEQUENCE attribute.
        /// </summary>
        public string Shift
        {
            get; set;
        }
        public string RouteCode
        {
            get; set;
        }
        public string OrderNumber
        {
            get; set;
        }
        public int? ShiftSequence
        {
            get; set;
        }
        public string CostDept
        {
            get; set;
        }
        public DateTime? StartTime
        {
            get; set;
        }
        public string Remarks
        {
            get; set;
        }
        /// <summary>
        /// Writes the position and odometer first, then the shift, route and order identifiers,
        /// then the start time and finally the remarks, all as attributes of the open DCS_MESSAGE
        /// element.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("SHIFT", Shift);
            writer.WriteAttribute("ROUTE_CODE", RouteCode);
            writer.WriteAttribute("ORDER_NUMBER", OrderNumber);
            // SHIFT_SEQUENCE comes after ORDER_NUMBER and before START_TIME; EndGarageMessage
            // writes its attributes in the same relative order.
            writer.WriteAttribute("SHIFT_SEQUENCE", ShiftSequence);
            writer.WriteAttribute("START_TIME", StartTime);
            writer.WriteAttribute("REMARKS", Remarks);
        }
        void IJsonSerializable.WriteJson(JsonWriter writer)
        {
        }
       
    }
    [Serializable]
    [DcsMessage(411, DcsMessageType.Command)]
    [System.Xml.Serialization.XmlRoot("DCS_MESSAGE")]
    public partial class

    SendInstructionMessage : DcsMessage, IHasRouteUniqueIdReference, IXmlSerializable, IJsonSerializable
    {
        /// <summary>
        /// Instruction messages (411) and their lines (412) are Commands, unlike the garage and
        /// weighing messages, which are Queries.
        /// </summary>
        public string Title
        {
            get; set;
        }
        /// <summary>
        /// The four int? references point from this instruction to an order line, an instruction,
        /// an order and a route, and any of them may be left null.
        /// </summary>
        public int? OrderLineUniqueIdReference
        {
            get; set;
        }
        public int? InstructionUniqueIdReference
        {
            get; set;
        }
        public int? OrderUniqueIdReference
        {
            get; set;
        }
        public string InstructionDetail
        {
            get; set;
        }
        public int? RouteUniqueIdReference
        {
            get; set;
        }
        public DateTime? Time
        {
            get; set;
        }
        /// <summary>
        /// An instruction the driver wrote on the job goes out as this message too; its fields
        /// travel as attributes of the message element.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // StartWrite runs before any attribute, as in the other messages, so the base output
            // comes first.
            StartWrite(writer);
            // The references are written from the widest to the narrowest, route, order, order
            // line and then instruction, before the text fields TITLE and INSTRUCTION_DETAIL.
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("ORDER_LINE_UNIQUE_ID", OrderLineUniqueIdReference);
            writer.WriteAttribute("INSTRUCTION_UNIQUE_ID", InstructionUniqueIdReference);
            writer.WriteAttribute("TITLE", Title);
            writer.WriteAttribute("INSTRUCTION_DETAIL", InstructionDetail);
            // Time is the last attribute, and like the other DateTime? values its text form comes
            // from the matching WriteAttribute overload.
            writer.WriteAttribute("TIME", Time);
        }
        void IJsonSerializable.WriteJson(JsonWriter writer)
        {
        }

    }
    [Serializable]
    [DcsMessage(412, DcsMessageType.Command)]
    [System.Xml.Serialization.XmlRoot("DCS_MESSAGE")]
    public partial class SendInstructionLineMessage : DcsMessage, IHasFileUniqueIdReference, IHasRouteUniqueIdReference, IXmlSerializable, IJsonSerializable
    {
        /// <summary>
        /// Sequence orders the lines that belong to one instruction.
        /// </summary>
        public int? Sequence
        {
            get; set;
        }
        /// <summary>
        /// FileUniqueIdReference fulfils IHasFileUniqueIdReference and ties this line to a document
        /// sent by DocumentHeaderMessage and DocumentContentMessage.
        /// </summary>
        public int? FileUniqueIdReference
        {
            get; set;
        }
        /// <summary>
        /// These references repeat the keys of SendInstructionMessage, so a line can be matched to
        /// its instruction through InstructionUniqueIdReference together with the order and route
        /// ids.
        /// </summary>
        public int? InstructionUniqueIdReference
        {
            get; set;
        }
        public int? OrderLineUniqueIdReference
        {
            get; set;
        }
        public int? OrderUniqueIdReference
        {
            get; set;
        }
        public int? RouteUniqueIdReference
        {
            get; set;
        }
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
        }
        void IJsonSerializable.WriteJson(JsonWriter writer)
        {
        }

    }
    [Serializable]
    [DcsMessage(127, DcsMessageType.Query)]
    [System.Xml.Serialization.XmlRoot("DCS_MESSAGE")]
    public partial class EndGarageMessage : DcsMessage, IStartEndMessage, IXmlSerializable, IJsonSerializable
    {
        public int? XCoord
        {
            get; set;
        }
        public int? YCoord
        {
            get; set;
        }
        public int? OdoMeter
        {
            get; set;
        }
        public string Shift
        {
            get; set;
        }
        public string RouteCode
        {
            get; set;
        }
        public string OrderNumber
        {
            get; set;
        }
        public int? ShiftSequence
        {
            get; set;
        }
        public string CostDept
        {
            get; set;
        }
        /// <summary>
        /// This message carries both StartTime and EndTime because it implements IStartEndMessage,
        /// while StartGarageMessage (126) carries only StartTime. Keep the start fields in step
        /// between the two so a start can be matched to its end.
        /// </summary>
        public DateTime? StartTime
        {
            get; set;
        }
        public DateTime? EndTime
        {
            get; set;
        }
        public string Remarks
        {
            get; set;
        }
        /// <summary>
        /// Uses the same attribute sequence as StartGarageMessage.WriteXml, with END_TIME placed
        /// directly after START_TIME, so the two garage messages differ in their output only by
        /// that attribute and by what the base class writes for ids 126 and 127.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("SHIFT", Shift);
            writer.WriteAttribute("ROUTE_CODE", RouteCode);
            writer.WriteAttribute("ORDER_NUMBER", OrderNumber);
            writer.WriteAttribute("SHIFT_SEQUENCE", ShiftSequence);
            // START_TIME and END_TIME sit next to each other, so both bounds of the garage
            // interval appear together in the element.
            writer.WriteAttribute("START_TIME", StartTime);
            writer.WriteAttribute("END_TIME", EndTime);
            writer.WriteAttribute("REMARKS", Remarks);
        }
        void IJsonSerializable.WriteJson(JsonWriter writer)
        {
        }

    }
    [Serializable]
    [DcsMessage(302, DcsMessageType.Command)]
    [System.Xml.Serialization.XmlRoot("DCS_MESSAGE")]
    public partial class DocumentContentMessage : DcsMessage, IHasFileUniqueIdReference, IXmlSerializable, IJsonSerializable
    {
        /// <summary>
        /// This message shares id 302 with RequestDocumentContentMessage. Only the Command/Query
        /// type on the attribute tells them apart, so both parts must be kept when changing either
        /// one.
        /// </summary>
        public int? FileUniqueIdReference
        {
            get; set;
        }
        /// <summary>
        /// Data holds the file content as raw bytes and is null until a caller sets it.
        /// </summary>
        public byte[] Data
        {
            get; set;
        }
        /// <summary>
        /// The content message names its time field Time, while DocumentHeaderMessage uses
        /// TimeStamp for its own time value.
        /// </summary>
        public DateTime? Time
        {
            get; set;
        }
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
        }
        void IJsonSerializable.WriteJson(JsonWriter writer)
        {
        }

    }
    [Serializable]
    [System.Xml.Serialization.XmlRoot("DCS_MESSAGE")]
    [DcsMessage(302, DcsMessageType.Query)]
    public partial class RequestDocumentContentMessage : DcsMessage, IHasFileUniqueIdReference, IXmlSerializable, IJsonSerializable
    {
        /// <summary>
        /// This is the Query half of id 302. It carries only the file reference, and the answer
        /// comes back as the Command DocumentContentMessage under the same id.
        /// </summary>
        public int? FileUniqueIdReference
        {
            get; set;
        }
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
        }
        void IJsonSerializable.WriteJson(JsonWriter writer)
        {
        }

    }
    [Serializable]
    [System.Xml.Serialization.XmlRoot("DCS_MESSAGE")]
    [DcsMessage(301, DcsMessageType.Command)]
    public partial class DocumentHeaderMessage : DcsMessage, IHasFileUniqueIdReference, IXmlSerializable, IJsonSerializable
    {
        /// <summary>
        /// The header uses id 301, one below the content id 302. FileUniqueIdReference is the key
        /// that links a header to its content messages and instruction lines.
        /// </summary>
        public int? FileUniqueIdReference
        {
            get; set;
        }
        public string FileName
        {
            get; set;
        }
        /// <summary>
        /// FileType is a nullable enum, so a header can be built without a type and the property
        /// stays null until a caller sets it.
        /// </summary>
        public FileType? FileType
        {
            get; set;
        }

        public DateTime? TimeStamp
        {
            get; set;
        }
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
        }
        void IJsonSerializable.WriteJson(JsonWriter writer)
        {
        }

    }
}

using System;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Collections.Generic;
using System.Xml;
using Newtonsoft.Json;
namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    #region RawFileMessage
    /// <summary>
    /// Every message class here uses the same XML root name "DCS_MESSAGE", so the root element
    /// alone does not tell the message types apart. The number in the DcsMessage attribute is
    /// different for each class.
    /// </summary>
    [Serializable]
    [XmlRootAttribute("DCS_MESSAGE")]
    [DcsMessage(300, DcsMessageType.Query)]
    public class RawFileMessage : DcsMessage, IHasRouteUniqueIdReference, ICoordinateMessage, IXmlSerializable, IJsonSerializable
    {
        /// <summary>
        /// The debugger hides the backing field, so each value shows up only once, under its
        /// property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _routeUniqueIdReference;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? RouteUniqueIdReference
        {
            get { return _routeUniqueIdReference; } set { _routeUniqueIdReference = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _orderUniqueIdReference;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? OrderUniqueIdReference
        {
            get { return _orderUniqueIdReference; } set { _orderUniqueIdReference = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? _time;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public DateTime? Time
        {
            get { return _time; } set { _time = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _xCoord;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? XCoord
        {
            get { return _xCoord; } set { _xCoord = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _yCoord;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? YCoord
        {
            get { return _yCoord; } set { _yCoord = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _data;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public byte[] Data
        {
            get { return _data; } set { _data = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _fileName;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string FileName
        {
            get { return _fileName; } set { _fileName = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _orderLineUniqueIdReference;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? OrderLineUniqueIdReference
        {
            get { return _orderLineUniqueIdReference; } set { _orderLineUniqueIdReference = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RawFileType? _type;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public RawFileType? Type
        {
            get { return _type; } set { _type = value; }
        }
        
        /// <summary>
        /// This is static, so it holds one table per message class that every instance shares, not
        /// a copy per instance.
        /// </summary>
        private static Dictionary<string,int> _xmlPropertyNames;
        /// <summary>
        /// This is an explicit interface implementation, so it can only be called through an
        /// IXmlSerializable reference, not on a RawFileMessage variable.
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader reader) { ReadXml(reader); }

        /// <summary>
        /// The fields as attributes, the file's bytes as the DATA element (base64).
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("ORDER_LINE_UNIQUE_ID", OrderLineUniqueIdReference);
            writer.WriteAttribute("TIME", Time);
            writer.WriteAttribute("FILE_NAME", FileName);
            writer.WriteAttribute("TYPE", Type);
            if (Data != null)
                WriteElementStringRaw(writer, "DATA", Data);
        }
        private static Dictionary<string,int> _jsonPropertyNames;
        /// <summary>
        /// This is an explicit implementation as well, so it can only be reached through an
        /// IJsonSerializable reference.
        /// </summary>
        void IJsonSerializable.ReadJson(JsonReader reader) {}
        void IJsonSerializable.WriteJson(JsonWriter writer) {}
    }
    #endregion
    #region ReasonNotHouseHoldWasteMessage
    /// <summary>
    /// Message code 30 is a Query. Besides the position and route reference that RawFileMessage
    /// also carries, it has ReasonNot and Remark text.
    /// </summary>
    [Serializable]
    [XmlRootAttribute("DCS_MESSAGE")]
    [DcsMessage(30, DcsMessageType.Query)]
    public class ReasonNotHouseHoldWasteMessage : DcsMessage, IHasRouteUniqueIdReference, ICoordinateMessage, IXmlSerializable, IJsonSerializable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _xCoord;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? XCoord
        {
            get { return _xCoord; } set { _xCoord = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _yCoord;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? YCoord
        {
            get { return _yCoord; } set { _yCoord = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _odoMeter;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? OdoMeter
        {
            get { return _odoMeter; } set { _odoMeter = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _routeUniqueIdReference;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? RouteUniqueIdReference
        {
            get { return _routeUniqueIdReference; } set { _routeUniqueIdReference = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _orderUniqueIdReference;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? OrderUniqueIdReference
        {
            get { return _orderUniqueIdReference; } set { _orderUniqueIdReference = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? _time;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public DateTime? Time
        {
            get { return _time; } set { _time = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _reasonNot;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string ReasonNot
        {
            get { return _reasonNot; } set { _reasonNot = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _remark;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string Remark
        {
            get { return _remark; } set { _remark = value; }
        }
        
        /// <summary>
        /// This is one static table per class, shared by all ReasonNotHouseHoldWasteMessage
        /// instances.
        /// </summary>
        private static Dictionary<string,int> _xmlPropertyNames;
        void IXmlSerializable.ReadXml(XmlReader reader) {}
        void IXmlSerializable.WriteXml(XmlWriter writer) {}
        private static Dictionary<string,int> _jsonPropertyNames;
        void IJsonSerializable.ReadJson(JsonReader reader) {}
        void IJsonSerializable.WriteJson(JsonWriter writer) {}
    }
    #endregion
    #region RejectStartShiftMessage
    /// <summary>
    /// This is the only message in this file tagged as a Command rather than a Query. It is also
    /// the only one with no coordinates, so it does not implement ICoordinateMessage.
    /// </summary>
    [Serializable]
    [DcsMessage(102, DcsMessageType.Command)]
    [XmlRootAttribute("DCS_MESSAGE")]
    public class RejectStartShiftMessage : DcsMessage, IHasRemarks, IXmlSerializable, IJsonSerializable
    {
        /// <summary>
        /// The debugger hides the backing field, so the value shows up only under RejectReason.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _rejectReason;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string RejectReason
        {
            get { return _rejectReason; } set { _rejectReason = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _remarks;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string Remarks
        {
            get { return _remarks; } set { _remarks = value; }
        }
        
        /// <summary>
        /// This is one static table per class, shared by all instances.
        /// </summary>
        private static Dictionary<string,int> _xmlPropertyNames;
        /// <summary>
        /// The fields travel as child elements, as in the acceptance (AcceptStartShiftMessage).
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            if (StartRead(reader, false))
            {
                reader.Skip();
                return;
            }
            reader.ReadStartElement();
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                switch (reader.Name)
                {
                    case "REJECT_REASON": RejectReason = reader.ReadElementContentAsString(); break;
                    case "REMARKS": Remarks = reader.ReadElementContentAsString(); break;
                    default: reader.Skip(); break;
                }
            }
            reader.ReadEndElement();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            StartWrite(writer);
            WriteXmlElement(writer, "REJECT_REASON", RejectReason);
            WriteXmlElement(writer, "REMARKS", Remarks);
        }
        private static Dictionary<string,int> _jsonPropertyNames;
        void IJsonSerializable.ReadJson(JsonReader reader)
        {
            ReadJsonFields(reader);
        }
        void IJsonSerializable.WriteJson(JsonWriter writer) {}
    }
    #endregion
    #region RemarkMessage
    /// <summary>
    /// Message code 21 is a Query. It is the only message here that implements
    /// IHasRouteUniqueIdReference, IHasShift and ICoordinateMessage together.
    /// </summary>
    [Serializable]
    [XmlRootAttribute("DCS_MESSAGE")]
    [DcsMessage(21, DcsMessageType.Query)]
    public class RemarkMessage : DcsMessage, IHasRouteUniqueIdReference, IHasShift, ICoordinateMessage, IXmlSerializable, IJsonSerializable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _odoMeter;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? OdoMeter
        {
            get { return _odoMeter; } set { _odoMeter = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _orderUniqueIdReference;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? OrderUniqueIdReference
        {
            get { return _orderUniqueIdReference; } set { _orderUniqueIdReference = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _remark;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string Remark
        {
            get { return _remark; } set { _remark = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _routeUniqueIdReference;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? RouteUniqueIdReference
        {
            get { return _routeUniqueIdReference; } set { _routeUniqueIdReference = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? _time;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public DateTime? Time
        {
            get { return _time; } set { _time = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _xCoord;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? XCoord
        {
            get { return _xCoord; } set { _xCoord = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _yCoord;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? YCoord
        {
            get { return _yCoord; } set { _yCoord = value; }
        }
        
        /// <summary>
        /// Shift is kept as a string, and ShiftSequence is a separate nullable number next to it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _shift;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string Shift
        {
            get { return _shift; } set { _shift = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _shiftSequence;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? ShiftSequence
        {
            get { return _shiftSequence; } set { _shiftSequence = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _remarkType;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string RemarkType
        {
            get { return _remarkType; } set { _remarkType = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _reasonNot;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string ReasonNot
        {
            get { return _reasonNot; } set { _reasonNot = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _remarkAmount;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? RemarkAmount
        {
            get { return _remarkAmount; } set { _remarkAmount = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _orderLineUniqueIdReference;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? OrderLineUniqueIdReference
        {
            get { return _orderLineUniqueIdReference; } set { _orderLineUniqueIdReference = value; }
        }
        
        /// <summary>
        /// This is one static table per class, shared by all RemarkMessage instances.
        /// </summary>
        private static Dictionary<string,int> _xmlPropertyNames;
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            StartRead(reader, false);
            XCoord = reader.ReadNullableIntAttribute("XCOORD");
            YCoord = reader.ReadNullableIntAttribute("YCOORD");
            OdoMeter = reader.ReadNullableIntAttribute("ODOMETER");
            RouteUniqueIdReference = reader.ReadNullableIntAttribute("ROUTE_UNIQUE_ID");
            OrderUniqueIdReference = reader.ReadNullableIntAttribute("ORDER_UNIQUE_ID");
            OrderLineUniqueIdReference = reader.ReadNullableIntAttribute("ORDER_LINE_UNIQUE_ID");
            Shift = reader.ReadStringAttribute("SHIFT");
            ShiftSequence = reader.ReadNullableIntAttribute("SHIFT_SEQUENCE");
            RemarkType = reader.ReadStringAttribute("REMARK_TYPE");
            Remark = reader.ReadStringAttribute("REMARK");
            ReasonNot = reader.ReadStringAttribute("REASON_NOT");
            RemarkAmount = reader.ReadNullableIntAttribute("REMARK_AMOUNT");
            Time = reader.ReadDateTimeAttribute("TIME");
        }

        /// <summary>
        /// The fields travel as attributes of the message element, under the names ReadXml reads.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("ORDER_LINE_UNIQUE_ID", OrderLineUniqueIdReference);
            writer.WriteAttribute("SHIFT", Shift);
            writer.WriteAttribute("SHIFT_SEQUENCE", ShiftSequence);
            writer.WriteAttribute("REMARK_TYPE", RemarkType);
            writer.WriteAttribute("REMARK", Remark);
            writer.WriteAttribute("REASON_NOT", ReasonNot);
            writer.WriteAttribute("REMARK_AMOUNT", RemarkAmount);
            writer.WriteAttribute("TIME", Time);
        }
        private static Dictionary<string,int> _jsonPropertyNames;
        void IJsonSerializable.ReadJson(JsonReader reader) {}
        void IJsonSerializable.WriteJson(JsonWriter writer) {}
    }
    #endregion
    #region RequestCancelOrderMessage
    /// <summary>
    /// Message code 37 is a Query. It refers to the order by its OrderNumber string and
    /// SequenceNumber, not by a unique id, and it does not implement IHasRouteUniqueIdReference.
    /// </summary>
    [Serializable]
    [XmlRootAttribute("DCS_MESSAGE")]
    [DcsMessage(37, DcsMessageType.Query)]
    public class RequestCancelOrderMessage : DcsMessage, IHasShift, ICoordinateMessage, IXmlSerializable, IJsonSerializable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _xCoord;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? XCoord
        {
            get { return _xCoord; } set { _xCoord = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _yCoord;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? YCoord
        {
            get { return _yCoord; } set { _yCoord = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _odoMeter;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? OdoMeter
        {
            get { return _odoMeter; } set { _odoMeter = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _shift;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string Shift
        {
            get { return _shift; } set { _shift = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _orderNumber;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string OrderNumber
        {
            get { return _orderNumber; } set { _orderNumber = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _sequenceNumber;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? SequenceNumber
        {
            get { return _sequenceNumber; } set { _sequenceNumber = value; }
        }
        
        /// <summary>
        /// CancelTime takes the place of the Time value that the other position messages carry.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? _cancelTime;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public DateTime? CancelTime
        {
            get { return _cancelTime; } set { _cancelTime = value; }
        }
        
        /// <summary>
        /// This is one static table per class, shared by all instances.
        /// </summary>
        private static Dictionary<string,int> _xmlPropertyNames;
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            StartRead(reader, false);
            XCoord = reader.ReadNullableIntAttribute("XCOORD");
            YCoord = reader.ReadNullableIntAttribute("YCOORD");
            OdoMeter = reader.ReadNullableIntAttribute("ODOMETER");
            Shift = reader.ReadStringAttribute("SHIFT");
            OrderNumber = reader.ReadStringAttribute("ORDER_NUMBER");
            SequenceNumber = reader.ReadNullableIntAttribute("SEQUENCE_NBR");
            CancelTime = reader.ReadDateTimeAttribute("CANCEL_TIME");
        }

        /// <summary>
        /// The fields travel as attributes of the message element, under the names ReadXml reads.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("SHIFT", Shift);
            writer.WriteAttribute("ORDER_NUMBER", OrderNumber);
            writer.WriteAttribute("SEQUENCE_NBR", SequenceNumber);
            writer.WriteAttribute("CANCEL_TIME", CancelTime);
        }
        private static Dictionary<string,int> _jsonPropertyNames;
        void IJsonSerializable.ReadJson(JsonReader reader) {}
        void IJsonSerializable.WriteJson(JsonWriter writer) {}
    }
    #endregion
    #region RequestNewOrderMessage
    /// <summary>
    /// Message code 106 is a Query. It names the route by its RouteCode string, so it does not
    /// implement IHasRouteUniqueIdReference.
    /// </summary>
    [Serializable]
    [XmlRootAttribute("DCS_MESSAGE")]
    [DcsMessage(106, DcsMessageType.Query)]
    public class RequestNewOrderMessage : DcsMessage, ICoordinateMessage, IXmlSerializable, IJsonSerializable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _xCoord;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? XCoord
        {
            get { return _xCoord; } set { _xCoord = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _yCoord;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? YCoord
        {
            get { return _yCoord; } set { _yCoord = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _odoMeter;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? OdoMeter
        {
            get { return _odoMeter; } set { _odoMeter = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _routeCode;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string RouteCode
        {
            get { return _routeCode; } set { _routeCode = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? _requestTime;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public DateTime? RequestTime
        {
            get { return _requestTime; } set { _requestTime = value; }
        }
        
        /// <summary>
        /// The property is named DRIVER1 in upper case, unlike the Driver1Number property of
        /// RequestStartShiftMessage. Code that looks it up by name must use this exact casing.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _driver1;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string DRIVER1
        {
            get { return _driver1; } set { _driver1 = value; }
        }
        
        /// <summary>
        /// This is one static table per class, shared by all instances.
        /// </summary>
        private static Dictionary<string,int> _xmlPropertyNames;
        void IXmlSerializable.ReadXml(XmlReader reader) { ReadXml(reader); }

        /// <summary>
        /// The fields travel as attributes of the message element (the place asked for as XCOORD/YCOORD).
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ROUTE_CODE", RouteCode);
            writer.WriteAttribute("REQUEST_TIME", RequestTime);
            writer.WriteAttribute("DRIVER1", DRIVER1);
        }
        private static Dictionary<string,int> _jsonPropertyNames;
        void IJsonSerializable.ReadJson(JsonReader reader) {}
        void IJsonSerializable.WriteJson(JsonWriter writer) {}
    }
    #endregion
    #region RequestOrdersDoneMessage
    /// <summary>
    /// Message code 29 is a Query. It carries only position, odometer and route and order
    /// references, with no time value.
    /// </summary>
    [Serializable]
    [XmlRootAttribute("DCS_MESSAGE")]
    [DcsMessage(29, DcsMessageType.Query)]
    public class RequestOrdersDoneMessage : DcsMessage, IHasRouteUniqueIdReference, ICoordinateMessage, IXmlSerializable, IJsonSerializable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _xCoord;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? XCoord
        {
            get { return _xCoord; } set { _xCoord = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _yCoord;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? YCoord
        {
            get { return _yCoord; } set { _yCoord = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _odoMeter;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? OdoMeter
        {
            get { return _odoMeter; } set { _odoMeter = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _routeUniqueIdReference;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? RouteUniqueIdReference
        {
            get { return _routeUniqueIdReference; } set { _routeUniqueIdReference = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _orderUniqueIdReference;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? OrderUniqueIdReference
        {
            get { return _orderUniqueIdReference; } set { _orderUniqueIdReference = value; }
        }
        
        /// <summary>
        /// This is one static table per class, shared by all instances.
        /// </summary>
        private static Dictionary<string,int> _xmlPropertyNames;
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            StartRead(reader, false);
            XCoord = reader.ReadNullableIntAttribute("XCOORD");
            YCoord = reader.ReadNullableIntAttribute("YCOORD");
            OdoMeter = reader.ReadNullableIntAttribute("ODOMETER");
            RouteUniqueIdReference = reader.ReadNullableIntAttribute("ROUTE_UNIQUE_ID");
            OrderUniqueIdReference = reader.ReadNullableIntAttribute("ORDER_UNIQUE_ID");
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
        }
        private static Dictionary<string,int> _jsonPropertyNames;
        void IJsonSerializable.ReadJson(JsonReader reader) {}
        void IJsonSerializable.WriteJson(JsonWriter writer) {}
    }
    #endregion
    #region RequestStartShiftMessage
    /// <summary>
    /// Message code 101 is a Query. The matching rejection, RejectStartShiftMessage, is code 102.
    /// This message implements IStartMessage, and it is the only position-carrying message here
    /// that does not implement ICoordinateMessage.
    /// </summary>
    [Serializable]
    [XmlRootAttribute("DCS_MESSAGE")]
    [DcsMessage(101, DcsMessageType.Query)]
    public class RequestStartShiftMessage : DcsMessage, IStartMessage, IHasRemarks, IXmlSerializable, IJsonSerializable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _xCoord;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? XCoord
        {
            get { return _xCoord; } set { _xCoord = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _yCoord;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? YCoord
        {
            get { return _yCoord; } set { _yCoord = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _odoMeter;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? OdoMeter
        {
            get { return _odoMeter; } set { _odoMeter = value; }
        }
        
        /// <summary>
        /// OdoInput is kept separately from OdoMeter, so both values can be sent in the same
        /// message.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _odoInput;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public int? OdoInput
        {
            get { return _odoInput; } set { _odoInput = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? _startTime;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public DateTime? StartTime
        {
            get { return _startTime; } set { _startTime = value; }
        }
        
        /// <summary>
        /// Up to four driver numbers are sent as separate string values, not as a list.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _driver1Number;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string Driver1Number
        {
            get { return _driver1Number; } set { _driver1Number = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _driver2Number;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string Driver2Number
        {
            get { return _driver2Number; } set { _driver2Number = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _driver3Number;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string Driver3Number
        {
            get { return _driver3Number; } set { _driver3Number = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _driver4Number;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string Driver4Number
        {
            get { return _driver4Number; } set { _driver4Number = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _trailer;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string Trailer
        {
            get { return _trailer; } set { _trailer = value; }
        }
        
        /// <summary>
        /// Vehicle is a value type, because it is wrapped in a Nullable&lt;T&gt;. Here null is
        /// distinct from any Vehicle value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vehicle? _replacementTruck;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public Vehicle? ReplacementTruck
        {
            get { return _replacementTruck; } set { _replacementTruck = value; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _remarks;
        
        /// <summary>
        /// Gets or sets the value of the element.
        /// </summary>
        public string Remarks
        {
            get { return _remarks; } set { _remarks = value; }
        }
        
        /// <summary>
        /// This is one static table per class, shared by all RequestStartShiftMessage instances.
        /// </summary>
        private static Dictionary<string,int> _xmlPropertyNames;
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            StartRead(reader, false);
            XCoord = reader.ReadNullableIntAttribute("XCOORD");
            YCoord = reader.ReadNullableIntAttribute("YCOORD");
            OdoMeter = reader.ReadNullableIntAttribute("ODOMETER");
            OdoInput = reader.ReadNullableIntAttribute("ODO_INPUT");
            StartTime = reader.ReadDateTimeAttribute("START_TIME");
            Driver1Number = reader.ReadStringAttribute("DRIVER1_NUMBER");
            Driver2Number = reader.ReadStringAttribute("DRIVER2_NUMBER");
            Driver3Number = reader.ReadStringAttribute("DRIVER3_NUMBER");
            Driver4Number = reader.ReadStringAttribute("DRIVER4_NUMBER");
            Trailer = reader.ReadStringAttribute("TRAILER");
            ReplacementTruck = reader.ReadNullableEnum<Vehicle>("REPLACEMENT_TRUCK");
            Remarks = reader.ReadStringAttribute("REMARKS");
        }

        /// <summary>
        /// The fields travel as attributes of the message element, under the names ReadXml reads.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ODO_INPUT", OdoInput);
            writer.WriteAttribute("START_TIME", StartTime);
            writer.WriteAttribute("DRIVER1_NUMBER", Driver1Number);
            writer.WriteAttribute("DRIVER2_NUMBER", Driver2Number);
            writer.WriteAttribute("DRIVER3_NUMBER", Driver3Number);
            writer.WriteAttribute("DRIVER4_NUMBER", Driver4Number);
            writer.WriteAttribute("TRAILER", Trailer);
            writer.WriteAttribute("REPLACEMENT_TRUCK", ReplacementTruck);
            writer.WriteAttribute("REMARKS", Remarks);
        }
        private static Dictionary<string,int> _jsonPropertyNames;
        void IJsonSerializable.ReadJson(JsonReader reader) {}
        void IJsonSerializable.WriteJson(JsonWriter writer) {}
    }
    #endregion
}

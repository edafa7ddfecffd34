/*
 * Holds a set of optional values (coordinates, route and order references, a dataset id, a chip
 * id, a weight, several timings and a group of status codes) and converts them to and from XML
 * attributes on a DCS_MESSAGE root element and a JSON object. Values live in private nullable
 * fields behind get/set properties; reads assign through the properties, and writes use the
 * fields. ReadXml and WriteXml handle each value as a named attribute after the base StartRead or
 * StartWrite, and WriteXml ends with WriteFooter. ReadJson walks property names until another
 * token appears, and WriteJson writes only non-null values, using the same keys as XML.
 */
using System;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Newtonsoft.Json;
using JsonReader = Newtonsoft.Json.JsonReader;
using JsonWriter = Newtonsoft.Json.JsonWriter;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    /// <summary>
    /// PAYT tag message.
    /// </summary>
    /// <remarks>
    /// Message Type Number (220)
    /// </remarks>
    [Serializable]
    [XmlRoot("DCS_MESSAGE")]
    [DcsMessage(DcsMessageNumber.Paytag, DcsMessageType.Query)]
    public class PaytTagMessage : DcsMessage, IHasRouteUniqueIdReference, ICoordinateMessage, IXmlSerializable, IJsonSerializable
    {
        #region Dcs fields
        /// <summary>
        /// Integer values are nullable so an unset value is told apart from zero, and WriteJson
        /// skips a null one. Nothing here gives a unit for the weight or the time values, so they
        /// are stored and passed on as the integers received.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? xCoord, yCoord, odoMeter, routeUniqueIdReference, orderUniqueIdReference, timeWeightSystem, weight, liftStartTime, timeOfLiftProcedure, timeOfIndent, timeOfEmptySensor, weightIndex, binReaktion;

        /// <summary>
        /// Text values, including the chip id and the memory index. They are exchanged as strings,
        /// so their content is not parsed or checked here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string idOfDataset, chipId, bypass, memoryindex;

        /// <summary>
        /// Each status value has its own nullable enum type and is read with ReadNullableEnum of
        /// that type in both read methods.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private StatusWeight? statusWeight;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private StatusIndent? statusIndent;

        /// <summary>
        /// Stored under the key ANTENNE in both XML and JSON.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Antenna? antenna;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BinNo? binNo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EmptyStatus? emptyStatus;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Stop? stop;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private StopReason? stopReason;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private NoLiftInformation? noLiftInformation;

        /// <summary>
        /// The property over this field is named ChipRecognitionInactive while its type is
        /// ChipRecognitionActive. The key in both formats is CHIP_RECOGNITION_INACTIVE.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ChipRecognitionActive? chipRecognitionInactive;

        /// <summary>
        /// The only timestamp. It is read with ReadDateTimeAttribute from XML and ReadNullableTime
        /// from JSON, and written to JSON as text made by JsonExtensions.ToJsonString.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? time;

        #endregion
        #region IDcsMessage Members

        /// <summary>
        /// XCoord and YCoord are stored as plain integers, with no conversion or scaling in this
        /// class.
        /// </summary>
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

        public int? RouteUniqueIdReference
        {
            get { return routeUniqueIdReference; } set { routeUniqueIdReference = value; }
        }

        public int? OrderUniqueIdReference
        {
            get { return orderUniqueIdReference; } set { orderUniqueIdReference = value; }
        }

        public string IdOfDataset
        {
            get { return idOfDataset; } set { idOfDataset = value; }
        }

        public int? TimeWeightSystem
        {
            get { return timeWeightSystem; } set { timeWeightSystem = value; }
        }

        public int? Weight
        {
            get { return weight; } set { weight = value; }
        }

        public string ChipId
        {
            get { return chipId; } set { chipId = value; }
        }

        public StatusWeight? StatusWeight
        {
            get { return statusWeight; } set { statusWeight = value; }
        }

        public StatusIndent? StatusIndent
        {
            get { return statusIndent; } set { statusIndent = value; }
        }

        public Antenna? Antenna
        {
            get { return antenna; } set { antenna = value; }
        }

        public BinNo? BinNo
        {
            get { return binNo; } set { binNo = value; }
        }

        public EmptyStatus? EmptyStatus
        {
            get { return emptyStatus; } set { emptyStatus = value; }
        }

        public Stop? Stop
        {
            get { return stop; } set { stop = value; }
        }

        public NoLiftInformation? NoLiftInformation
        {
            get { return noLiftInformation; } set { noLiftInformation = value; }
        }

        public ChipRecognitionActive? ChipRecognitionInactive
        {
            get { return chipRecognitionInactive; } set { chipRecognitionInactive = value; }
        }

        public string Bypass
        {
            get { return bypass; } set { bypass = value; }
        }

        public int? LiftStartTime
        {
            get { return liftStartTime; } set { liftStartTime = value; }
        }

        public int? TimeOfLiftProcedure
        {
            get { return timeOfLiftProcedure; } set { timeOfLiftProcedure = value; }
        }

        public int? TimeOfIndent
        {
            get { return timeOfIndent; } set { timeOfIndent = value; }
        }

        public int? TimeOfEmptySensor
        {
            get { return timeOfEmptySensor; } set { timeOfEmptySensor = value; }
        }

        public int? WeightIndex
        {
            get { return weightIndex; } set { weightIndex = value; }
        }

        public StopReason? StopReason
        {
            get { return stopReason; } set { stopReason = value; }
        }

        /// <summary>
        /// A plain integer rather than an enum like the other status values, stored under the key
        /// BIN_REAKTION.
        /// </summary>
        public int? BinReaktion
        {
            get { return binReaktion; } set { binReaktion = value; }
        }

        public DateTime? Time
        {
            get { return time; } set { time = value; }
        }

        /// <summary>
        /// A string despite the index in its name, stored under the key MEMORYINDEX.
        /// </summary>
        public string Memoryindex
        {
            get { return memoryindex; } set { memoryindex = value; }
        }

        #endregion

        #region IXmlSerializable members

        /// <summary>
        /// Reads the base part with StartRead, then each attribute by key, in the order WriteXml
        /// writes them.
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // Called with the same arguments as in the order message's ReadXml, and before any of
            // this class's own attributes are read.
            StartRead(reader, false);

            XCoord = reader.ReadNullableIntAttribute("XCOORD");
            YCoord = reader.ReadNullableIntAttribute("YCOORD");
            OdoMeter = reader.ReadNullableIntAttribute("ODOMETER");
            RouteUniqueIdReference = reader.ReadNullableIntAttribute("ROUTE_UNIQUE_ID");
            OrderUniqueIdReference = reader.ReadNullableIntAttribute("ORDER_UNIQUE_ID");
            IdOfDataset = reader.ReadStringAttribute("ID_OF_DATASET");
            TimeWeightSystem = reader.ReadNullableIntAttribute("TIME_WEIGHT_SYSTEM");
            Weight = reader.ReadNullableIntAttribute("WEIGHT");
            ChipId = reader.ReadStringAttribute("CHIP_ID");
            StatusWeight = reader.ReadNullableEnum<StatusWeight>("STATUS_WEIGHT");
            StatusIndent = reader.ReadNullableEnum<StatusIndent>("STATUS_INDENT");
            Antenna = reader.ReadNullableEnum<Antenna>("ANTENNE");
            BinNo = reader.ReadNullableEnum<BinNo>("BIN_NO");
            EmptyStatus = reader.ReadNullableEnum<EmptyStatus>("EMPTY_STATUS");
            Stop = reader.ReadNullableEnum<Stop>("STOP");
            NoLiftInformation = reader.ReadNullableEnum<NoLiftInformation>("NO_LIFT_INFORMATION");
            ChipRecognitionInactive = reader.ReadNullableEnum<ChipRecognitionActive>("CHIP_RECOGNITION_INACTIVE");
            Bypass = reader.ReadStringAttribute("BYPASS");
            LiftStartTime = reader.ReadNullableIntAttribute("LIFT_START_TIME");
            TimeOfLiftProcedure = reader.ReadNullableIntAttribute("TIME_OF_LIFT_PROCEDURE");
            TimeOfIndent = reader.ReadNullableIntAttribute("TIME_OF_INDENT");
            TimeOfEmptySensor = reader.ReadNullableIntAttribute("TIME_OF_EMPTY_SENSOR");
            WeightIndex = reader.ReadNullableIntAttribute("WEIGHT_INDEX");
            StopReason = reader.ReadNullableEnum<StopReason>("STOP_REASON");
            BinReaktion = reader.ReadNullableIntAttribute("BIN_REAKTION");
            // TIME is read with ReadDateTimeAttribute into a DateTime? property.
            Time = reader.ReadDateTimeAttribute("TIME");
            Memoryindex = reader.ReadStringAttribute("MEMORYINDEX");
        }

        /// <summary>
        /// Writes the same attributes that ReadXml reads, in the same order, and then ends the
        /// message with WriteFooter.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // Has to precede the attribute writes, because XmlWriter accepts attributes only while
            // an element start tag is still open.
            StartWrite(writer);

            // Fields, not properties, supply the values, so a property getter has no effect on the
            // XML.
            writer.WriteAttribute("XCOORD", xCoord);
            writer.WriteAttribute("YCOORD", yCoord);
            writer.WriteAttribute("ODOMETER", odoMeter);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", routeUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", orderUniqueIdReference);
            writer.WriteAttribute("ID_OF_DATASET", idOfDataset);
            writer.WriteAttribute("TIME_WEIGHT_SYSTEM", timeWeightSystem);
            writer.WriteAttribute("WEIGHT", weight);
            writer.WriteAttribute("CHIP_ID", chipId);
            writer.WriteAttribute("STATUS_WEIGHT", statusWeight);
            writer.WriteAttribute("STATUS_INDENT", statusIndent);
            writer.WriteAttribute("ANTENNE", antenna);
            writer.WriteAttribute("BIN_NO", binNo);
            writer.WriteAttribute("EMPTY_STATUS", emptyStatus);
            writer.WriteAttribute("STOP", stop);
            writer.WriteAttribute("NO_LIFT_INFORMATION", noLiftInformation);
            writer.WriteAttribute("CHIP_RECOGNITION_INACTIVE", chipRecognitionInactive);
            writer.WriteAttribute("BYPASS", bypass);
            writer.WriteAttribute("LIFT_START_TIME", liftStartTime);
            writer.WriteAttribute("TIME_OF_LIFT_PROCEDURE", timeOfLiftProcedure);
            writer.WriteAttribute("TIME_OF_INDENT", timeOfIndent);
            writer.WriteAttribute("TIME_OF_EMPTY_SENSOR", timeOfEmptySensor);
            writer.WriteAttribute("WEIGHT_INDEX", weightIndex);
            writer.WriteAttribute("STOP_REASON", stopReason);
            writer.WriteAttribute("BIN_REAKTION", binReaktion);
            // The timestamp goes to WriteAttribute as DateTime?, so its text form is set by that
            // overload.
            writer.WriteAttribute("TIME", time);
            writer.WriteAttribute("MEMORYINDEX", memoryindex);

            // Writes out the start tag StartWrite began. It must come after the last attribute,
            // since nothing can be added to the start tag once the footer is written.
            writer.WriteFooter();
        }

        #endregion

        #region IJsonSerializable Members

        /// <summary>
        /// Fills the message from JSON until a token that is not a property name appears.
        /// </summary>
        void IJsonSerializable.ReadJson(JsonReader reader)
        {
            // StartRead sets onRoot. If it is false, the loop does not run and none of this
            // class's values are set.
            bool onRoot;
            var isEmpty = StartRead(reader, false, out onRoot);

            // onRoot is tested before Read, so clearing it stops the loop without reading another
            // token; Read returning false also ends it.
            while (onRoot && reader.Read())
            {
                switch (reader.TokenType)
                {
                    case JsonToken.PropertyName:
                        // Example: for {"WEIGHT":120,"CHIP_ID":"x"}, the WEIGHT case sets Weight
                        // to 120 and the CHIP_ID case sets ChipId to "x". A name without a case
                        // here sets nothing.
                        switch ((string)reader.Value)
                        {
                            case "XCOORD": XCoord = reader.ReadNullableInt(); break;
                            case "YCOORD": YCoord = reader.ReadNullableInt(); break;
                            case "ODOMETER": OdoMeter = reader.ReadNullableInt(); break;
                            case "ROUTE_UNIQUE_ID": RouteUniqueIdReference = reader.ReadNullableInt(); break;
                            case "ORDER_UNIQUE_ID": OrderUniqueIdReference = reader.ReadNullableInt(); break;
                            case "ID_OF_DATASET": IdOfDataset = reader.ReadString(); break;
                            case "TIME_WEIGHT_SYSTEM": TimeWeightSystem = reader.ReadNullableInt(); break;
                            case "WEIGHT": Weight = reader.ReadNullableInt(); break;
                            case "CHIP_ID": ChipId = reader.ReadString(); break;
                            case "STATUS_WEIGHT": StatusWeight = reader.ReadNullableEnum<StatusWeight>(); break;
                            case "STATUS_INDENT": StatusIndent = reader.ReadNullableEnum<StatusIndent>(); break;
                            case "ANTENNE": Antenna = reader.ReadNullableEnum<Antenna>(); break;
                            case "BIN_NO": BinNo = reader.ReadNullableEnum<BinNo>(); break;
                            case "EMPTY_STATUS": EmptyStatus = reader.ReadNullableEnum<EmptyStatus>(); break;
                            case "STOP": Stop = reader.ReadNullableEnum<Stop>(); break;
                            case "NO_LIFT_INFORMATION": NoLiftInformation = reader.ReadNullableEnum<NoLiftInformation>(); break;
                            case "CHIP_RECOGNITION_INACTIVE": ChipRecognitionInactive = reader.ReadNullableEnum<ChipRecognitionActive>(); break;
                            case "BYPASS": Bypass = reader.ReadString(); break;
                            case "LIFT_START_TIME": LiftStartTime = reader.ReadNullableInt(); break;
                            case "TIME_OF_LIFT_PROCEDURE": TimeOfLiftProcedure = reader.ReadNullableInt(); break;
                            case "TIME_OF_INDENT": TimeOfIndent = reader.ReadNullableInt(); break;
                            case "TIME_OF_EMPTY_SENSOR": TimeOfEmptySensor = reader.ReadNullableInt(); break;
                            case "WEIGHT_INDEX": WeightIndex = reader.ReadNullableInt(); break;
                            case "STOP_REASON": StopReason = reader.ReadNullableEnum<StopReason>(); break;
                            case "BIN_REAKTION": BinReaktion = reader.ReadNullableInt(); break;
                            // ReadNullableTime has to accept the text that
                            // JsonExtensions.ToJsonString produces in WriteJson, or a written
                            // message will not read back.
                            case "TIME": Time = reader.ReadNullableTime(); break;
                            case "MEMORYINDEX": Memoryindex = reader.ReadString(); break;
                        }

                        break;

                    // Any other token, such as the closing brace of the object, clears onRoot and
                    // ends the read.
                    default:
                        onRoot = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the base part first, then each non-null value in the same order as WriteXml.
        /// Example: with only XCoord = 10 and Weight = 120 set, the object gains XCOORD and then
        /// WEIGHT, and nothing else.
        /// </summary>
        void IJsonSerializable.WriteJson(JsonWriter writer)
        {
            StartWrite(writer);

            // A null value is left out instead of being written as JSON null, so ReadJson leaves
            // that field unset.
            if (xCoord != null)
            {
                writer.WritePropertyName("XCOORD");
                writer.WriteValue(xCoord);
            }

            if (yCoord != null)
            {
                writer.WritePropertyName("YCOORD");
                writer.WriteValue(yCoord);
            }

            if (odoMeter != null)
            {
                writer.WritePropertyName("ODOMETER");
                writer.WriteValue(odoMeter);
            }

            if (routeUniqueIdReference != null)
            {
                writer.WritePropertyName("ROUTE_UNIQUE_ID");
                writer.WriteValue(routeUniqueIdReference);
            }

            if (orderUniqueIdReference != null)
            {
                writer.WritePropertyName("ORDER_UNIQUE_ID");
                writer.WriteValue(orderUniqueIdReference);
            }

            if (idOfDataset != null)
            {
                writer.WritePropertyName("ID_OF_DATASET");
                writer.WriteValue(idOfDataset);
            }

            if (timeWeightSystem != null)
            {
                writer.WritePropertyName("TIME_WEIGHT_SYSTEM");
                writer.WriteValue(timeWeightSystem);
            }

            if (weight != null)
            {
                writer.WritePropertyName("WEIGHT");
                writer.WriteValue(weight);
            }

            if (chipId != null)
            {
                writer.WritePropertyName("CHIP_ID");
                writer.WriteValue(chipId);
            }

            // Enum values go to WriteValue as objects, and ReadJson reads them back with
            // ReadNullableEnum of the matching type.
            if (statusWeight != null)
            {
                writer.WritePropertyName("STATUS_WEIGHT");
                writer.WriteValue(statusWeight);
            }

            if (statusIndent != null)
            {
                writer.WritePropertyName("STATUS_INDENT");
                writer.WriteValue(statusIndent);
            }

            if (antenna != null)
            {
                writer.WritePropertyName("ANTENNE");
                writer.WriteValue(antenna);
            }

            if (binNo != null)
            {
                writer.WritePropertyName("BIN_NO");
                writer.WriteValue(binNo);
            }

            if (emptyStatus != null)
            {
                writer.WritePropertyName("EMPTY_STATUS");
                writer.WriteValue(emptyStatus);
            }

            if (stop != null)
            {
                writer.WritePropertyName("STOP");
                writer.WriteValue(stop);
            }

            if (noLiftInformation != null)
            {
                writer.WritePropertyName("NO_LIFT_INFORMATION");
                writer.WriteValue(noLiftInformation);
            }

            if (chipRecognitionInactive != null)
            {
                writer.WritePropertyName("CHIP_RECOGNITION_INACTIVE");
                writer.WriteValue(chipRecognitionInactive);
            }

            if (bypass != null)
            {
                writer.WritePropertyName("BYPASS");
                writer.WriteValue(bypass);
            }

            if (liftStartTime != null)
            {
                writer.WritePropertyName("LIFT_START_TIME");
                writer.WriteValue(liftStartTime);
            }

            if (timeOfLiftProcedure != null)
            {
                writer.WritePropertyName("TIME_OF_LIFT_PROCEDURE");
                writer.WriteValue(timeOfLiftProcedure);
            }

            if (timeOfIndent != null)
            {
                writer.WritePropertyName("TIME_OF_INDENT");
                writer.WriteValue(timeOfIndent);
            }

            if (timeOfEmptySensor != null)
            {
                writer.WritePropertyName("TIME_OF_EMPTY_SENSOR");
                writer.WriteValue(timeOfEmptySensor);
            }

            if (weightIndex != null)
            {
                writer.WritePropertyName("WEIGHT_INDEX");
                writer.WriteValue(weightIndex);
            }

            if (stopReason != null)
            {
                writer.WritePropertyName("STOP_REASON");
                writer.WriteValue(stopReason);
            }

            if (binReaktion != null)
            {
                writer.WritePropertyName("BIN_REAKTION");
                writer.WriteValue(binReaktion);
            }

            if (time != null)
            {
                writer.WritePropertyName("TIME");
                // The cast holds because of the null check above. The time is written as a string,
                // not as a JSON date token.
                writer.WriteValue(JsonExtensions.ToJsonString((DateTime)time));
            }

            if (memoryindex != null)
            {
                writer.WritePropertyName("MEMORYINDEX");
                writer.WriteValue(memoryindex);
            }
        }

        #endregion

    }
}

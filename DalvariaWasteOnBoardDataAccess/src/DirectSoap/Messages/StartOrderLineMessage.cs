/*
 * Carries one query message with a position, an odometer reading, route, order and order-line
 * references and a start time, and reads and writes it as XML. Both directions begin with the
 * matching base-class step and then handle seven attributes on the DCS_MESSAGE root. These are the
 * six of the start-order message plus ORDER_LINE_UNIQUE_ID. ReadXml and WriteXml use the same
 * attribute name strings, which is what lets a written message be read back into the same
 * properties.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    [Serializable]
    [DcsMessage(14, DcsMessageType.Query)]
    [XmlRoot("DCS_MESSAGE")]
    public class StartOrderLineMessage : DcsMessage, IStartMessage, IHasRouteUniqueIdReference, IXmlSerializable, IJsonSerializable, IStartEndMessage, ICoordinateMessage
    {
    	private int? xCoord;
    	private int? yCoord;
    	private int? odoMeter;
    	private int? routeUniqueIdReference;
    	private DateTime? startTime;
    	private int? orderLineUniqueIdReference;
    	private int? orderUniqueIdReference;
    	private static Dictionary<string, int> xmlElementMappings;
    	private static Dictionary<string, int> jsonElementMappings;

    	public int? XCoord { get { return xCoord; } set { xCoord = value; } }
    	public int? YCoord { get { return yCoord; } set { yCoord = value; } }
    	public int? OdoMeter { get { return odoMeter; } set { odoMeter = value; } }
    	public int? RouteUniqueIdReference { get { return routeUniqueIdReference; } set { routeUniqueIdReference = value; } }
    	public DateTime? StartTime { get { return startTime; } set { startTime = value; } }
    	public int? OrderLineUniqueIdReference { get { return orderLineUniqueIdReference; } set { orderLineUniqueIdReference = value; } }
    	public int? OrderUniqueIdReference { get { return orderUniqueIdReference; } set { orderUniqueIdReference = value; } }

    	void IXmlSerializable.ReadXml(XmlReader reader)
    	{
    		// Reading starts with StartRead, the counterpart of the StartWrite call that begins
    		// WriteXml.
    		StartRead(reader, false);
    		XCoord = reader.ReadNullableIntAttribute("XCOORD");
    		YCoord = reader.ReadNullableIntAttribute("YCOORD");
    		OdoMeter = reader.ReadNullableIntAttribute("ODOMETER");
    		RouteUniqueIdReference = reader.ReadNullableIntAttribute("ROUTE_UNIQUE_ID");
    		OrderUniqueIdReference = reader.ReadNullableIntAttribute("ORDER_UNIQUE_ID");
    		// The order-line reference is read right after the order reference, in the same
    		// position WriteXml writes it.
    		OrderLineUniqueIdReference = reader.ReadNullableIntAttribute("ORDER_LINE_UNIQUE_ID");
    		StartTime = reader.ReadDateTimeAttribute("START_TIME");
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
    		// Renaming ORDER_LINE_UNIQUE_ID here without the same change in ReadXml would stop
    		// this value from being read back.
    		writer.WriteAttribute("ORDER_LINE_UNIQUE_ID", OrderLineUniqueIdReference);
    		writer.WriteAttribute("START_TIME", StartTime);
    	}

    	void IJsonSerializable.ReadJson(JsonReader reader)
    	{
    	}

    	void IJsonSerializable.WriteJson(JsonWriter writer)
    	{
    	}
    }
}

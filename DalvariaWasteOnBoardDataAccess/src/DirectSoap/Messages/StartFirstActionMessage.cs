/*
 * Carries one query message with a position, an odometer reading, route and order references and a
 * start time, and both writes and reads it as XML. WriteXml and ReadXml each begin with the
 * base-class step and then handle the same six attribute names on the DCS_MESSAGE root. An object
 * written and read back through the serializer therefore passes through the same attributes in the
 * same order.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    /// <summary>
    /// Apart from its DcsMessage number, the fields and attribute names match those of the
    /// start-order message.
    /// </summary>
    [Serializable]
    [DcsMessage(108, DcsMessageType.Query)]
    [XmlRoot("DCS_MESSAGE")]
    public class StartFirstActionMessage : DcsMessage, IStartMessage, IHasRouteUniqueIdReference, IXmlSerializable, IJsonSerializable, IStartEndMessage, ICoordinateMessage
    {
    	private int? xCoord;
    	private int? yCoord;
    	private int? odoMeter;
    	private int? routeUniqueIdReference;
    	private int? orderUniqueIdReference;
    	private DateTime? startTime;
    	private static Dictionary<string, int> xmlElementMappings;
    	private static Dictionary<string, int> jsonElementMappings;

    	public int? XCoord { get { return xCoord; } set { xCoord = value; } }
    	public int? YCoord { get { return yCoord; } set { yCoord = value; } }
    	public int? OdoMeter { get { return odoMeter; } set { odoMeter = value; } }
    	public int? RouteUniqueIdReference { get { return routeUniqueIdReference; } set { routeUniqueIdReference = value; } }
    	public int? OrderUniqueIdReference { get { return orderUniqueIdReference; } set { orderUniqueIdReference = value; } }
    	public DateTime? StartTime { get { return startTime; } set { startTime = value; } }

    	/// <summary>
    	/// Explicit interface methods, so serializers call them through the interface.
    	/// The fields travel as attributes of the message element, under the names ReadXml reads.
    	/// </summary>
    	void IXmlSerializable.ReadXml(XmlReader reader)
    	{
    		// StartRead comes first, as StartWrite does in WriteXml, so the base part is read
    		// before the attributes of this class.
    		StartRead(reader, false);
    		XCoord = reader.ReadNullableIntAttribute("XCOORD");
    		YCoord = reader.ReadNullableIntAttribute("YCOORD");
    		OdoMeter = reader.ReadNullableIntAttribute("ODOMETER");
    		RouteUniqueIdReference = reader.ReadNullableIntAttribute("ROUTE_UNIQUE_ID");
    		OrderUniqueIdReference = reader.ReadNullableIntAttribute("ORDER_UNIQUE_ID");
    		// START_TIME is the only value read with a different helper from the integer
    		// attributes, since it holds a date and time.
    		StartTime = reader.ReadDateTimeAttribute("START_TIME");
    	}

    	void IXmlSerializable.WriteXml(XmlWriter writer)
    	{
    		StartWrite(writer);
    		writer.WriteAttribute("XCOORD", XCoord);
    		writer.WriteAttribute("YCOORD", YCoord);
    		writer.WriteAttribute("ODOMETER", OdoMeter);
    		writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
    		writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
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

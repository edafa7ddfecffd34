/*
 * Carries one query message with a position, an odometer reading, a route reference and a start
 * time, and reads and writes it as XML. It has no order reference and, unlike the other start
 * messages here, no static mapping dictionaries. ReadXml and WriteXml each begin with the
 * base-class step and then handle the same five attributes on the DCS_MESSAGE root in the same
 * order.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    [Serializable]
    [XmlRoot("DCS_MESSAGE")]
    [DcsMessage(22, DcsMessageType.Query)]
    public class StartRouteMessage : DcsMessage, IStartMessage, IHasRouteUniqueIdReference, IXmlSerializable, IJsonSerializable, IStartEndMessage, ICoordinateMessage
    {
    	private int? xCoord;
    	private int? yCoord;
    	private int? odoMeter;
    	private int? routeUniqueIdReference;
    	private DateTime? startTime;

    	public int? XCoord { get { return xCoord; } set { xCoord = value; } }
    	public int? YCoord { get { return yCoord; } set { yCoord = value; } }
    	public int? OdoMeter { get { return odoMeter; } set { odoMeter = value; } }
    	public int? RouteUniqueIdReference { get { return routeUniqueIdReference; } set { routeUniqueIdReference = value; } }
    	public DateTime? StartTime { get { return startTime; } set { startTime = value; } }

    	/// <summary>
    	/// Explicit implementations, reachable only through the serialization interfaces.
    	/// The fields travel as attributes of the message element, under the names ReadXml reads.
    	/// </summary>
    	void IXmlSerializable.ReadXml(XmlReader reader)
    	{
    		// StartRead runs before the five attribute reads, just as StartWrite opens WriteXml.
    		StartRead(reader, false);
    		XCoord = reader.ReadNullableIntAttribute("XCOORD");
    		YCoord = reader.ReadNullableIntAttribute("YCOORD");
    		OdoMeter = reader.ReadNullableIntAttribute("ODOMETER");
    		RouteUniqueIdReference = reader.ReadNullableIntAttribute("ROUTE_UNIQUE_ID");
    		StartTime = reader.ReadDateTimeAttribute("START_TIME");
    	}

    	void IXmlSerializable.WriteXml(XmlWriter writer)
    	{
    		StartWrite(writer);
    		writer.WriteAttribute("XCOORD", XCoord);
    		writer.WriteAttribute("YCOORD", YCoord);
    		writer.WriteAttribute("ODOMETER", OdoMeter);
    		writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
    		// START_TIME closes the attribute list here too, directly after ROUTE_UNIQUE_ID since
    		// this message has no order reference.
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

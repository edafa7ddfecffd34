/*
 * Carries one query message with an order reference, a route reference, a start time, an odometer
 * reading and a position, and writes it as XML. WriteXml runs the base-class step and then adds
 * six attributes to the DCS_MESSAGE root the serializer has opened.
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
    [DcsMessage(120, DcsMessageType.Query)]
    [XmlRoot("DCS_MESSAGE")]
    public class StartFuelingMessage : DcsMessage, IStartMessage, IHasRouteUniqueIdReference, IXmlSerializable, IJsonSerializable, IStartEndMessage, ICoordinateMessage
    {
    	/// <summary>
    	/// Fields are declared in a different order from the other message classes. WriteXml still
    	/// writes them as XCOORD, YCOORD, ODOMETER, ROUTE_UNIQUE_ID, ORDER_UNIQUE_ID, START_TIME,
    	/// because the output order follows the calls, not these declarations.
    	/// </summary>
    	private int? orderUniqueIdReference;
    	private int? routeUniqueIdReference;
    	private DateTime? startTime;
    	private int? odoMeter;
    	private int? xCoord;
    	private int? yCoord;
    	private static Dictionary<string, int> xmlElementMappings;
    	private static Dictionary<string, int> jsonElementMappings;

    	public int? OrderUniqueIdReference { get { return orderUniqueIdReference; } set { orderUniqueIdReference = value; } }
    	public int? RouteUniqueIdReference { get { return routeUniqueIdReference; } set { routeUniqueIdReference = value; } }
    	public DateTime? StartTime { get { return startTime; } set { startTime = value; } }
    	public int? OdoMeter { get { return odoMeter; } set { odoMeter = value; } }
    	public int? XCoord { get { return xCoord; } set { xCoord = value; } }
    	public int? YCoord { get { return yCoord; } set { yCoord = value; } }

    	void IXmlSerializable.ReadXml(XmlReader reader)
    	{
    	}

    	void IXmlSerializable.WriteXml(XmlWriter writer)
    	{
    	    // The base-class step stays ahead of the WriteAttribute calls, because XmlWriter
    	    // refuses attributes once element content has been written.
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

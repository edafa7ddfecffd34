/*
 * Carries one query message with a position, an odometer reading, route and order references, a
 * start time and two further integer fields, and writes it as XML. An XML serializer opens the
 * DCS_MESSAGE root element named by XmlRoot and then calls WriteXml. WriteXml lets the base class
 * write first and then puts six values on that root as attributes. Every property is a plain get
 * and set over its own field, and no setter checks its value.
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
    /// The number in the DcsMessage attribute is different in each message class of these files.
    /// </summary>
    [Serializable]
    [XmlRoot("DCS_MESSAGE")]
    [DcsMessage(24, DcsMessageType.Query)]
    public class StartDisposalFromOrderMessage : DcsMessage, IStartMessage, IHasRouteUniqueIdReference, IXmlSerializable, IJsonSerializable, IStartEndMessage, ICoordinateMessage
    {
    	private int? xCoord;
    	private int? yCoord;
    	private int? odoMeter;
    	private int? routeUniqueIdReference;
    	private int? orderUniqueIdReference;
    	private DateTime? startTime;
    	private int? pto1;
    	private int? pto2;
    	private static Dictionary<string, int> xmlElementMappings;
    	private static Dictionary<string, int> jsonElementMappings;

    	public int? XCoord { get { return xCoord; } set { xCoord = value; } }
    	public int? YCoord { get { return yCoord; } set { yCoord = value; } }
    	public int? OdoMeter { get { return odoMeter; } set { odoMeter = value; } }
    	public int? RouteUniqueIdReference { get { return routeUniqueIdReference; } set { routeUniqueIdReference = value; } }
    	public int? OrderUniqueIdReference { get { return orderUniqueIdReference; } set { orderUniqueIdReference = value; } }
    	public DateTime? StartTime { get { return startTime; } set { startTime = value; } }
    	public int? Pto1 { get { return pto1; } set { pto1 = value; } }
    	public int? Pto2 { get { return pto2; } set { pto2 = value; } }

    	void IXmlSerializable.ReadXml(XmlReader reader)
    	{
    	}

    	void IXmlSerializable.WriteXml(XmlWriter writer)
    	{
    		// StartWrite runs before the attributes. XmlWriter accepts attributes only while a
    		// start tag is open, so nothing may write element content between here and the last
    		// WriteAttribute.
    		StartWrite(writer);
    		// The attributes appear in the output in the order of these calls, from XCOORD through
    		// START_TIME.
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

/*
 * Carries one query message like the order-based disposal message, but with a customer reference
 * instead of an order reference, and writes it as XML. WriteXml lets the base class write first
 * and then adds six attributes to the DCS_MESSAGE root that the XML serializer has opened. Setters
 * store any value, null included, without checks.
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
    /// Serializable lets runtime serializers copy every instance field, including the Pto and
    /// customer fields. The two static dictionaries belong to the class rather than to an instance,
    /// so they are not copied.
    /// </summary>
    [Serializable]
    [DcsMessage(27, DcsMessageType.Query)]
    [XmlRoot("DCS_MESSAGE")]
    public class StartDisposalFromRouteMessage : DcsMessage, IStartMessage, IHasRouteUniqueIdReference, IXmlSerializable, IJsonSerializable, IStartEndMessage, ICoordinateMessage
    {
    	private int? xCoord;
    	private int? yCoord;
    	private int? odoMeter;
    	private int? routeUniqueIdReference;
    	private DateTime? startTime;
    	private int? pto1;
    	private int? pto2;
    	private int? customerUniqueIdReference;
    	private static Dictionary<string, int> xmlElementMappings;
    	private static Dictionary<string, int> jsonElementMappings;

    	public int? XCoord { get { return xCoord; } set { xCoord = value; } }
    	public int? YCoord { get { return yCoord; } set { yCoord = value; } }
    	public int? OdoMeter { get { return odoMeter; } set { odoMeter = value; } }
    	public int? RouteUniqueIdReference { get { return routeUniqueIdReference; } set { routeUniqueIdReference = value; } }
    	public DateTime? StartTime { get { return startTime; } set { startTime = value; } }
    	public int? Pto1 { get { return pto1; } set { pto1 = value; } }
    	public int? Pto2 { get { return pto2; } set { pto2 = value; } }
    	public int? CustomerUniqueIdReference { get { return customerUniqueIdReference; } set { customerUniqueIdReference = value; } }

    	void IXmlSerializable.ReadXml(XmlReader reader)
    	{
    	}

    	void IXmlSerializable.WriteXml(XmlWriter writer)
    	{
    		StartWrite(writer);
    		writer.WriteAttribute("XCOORD", XCoord);
    		writer.WriteAttribute("YCOORD", YCoord);
    		writer.WriteAttribute("ODOMETER", OdoMeter);
    		writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
    		// CUSTOMER_UNIQUE_ID takes the place between ROUTE_UNIQUE_ID and START_TIME that the
    		// order-based messages give to ORDER_UNIQUE_ID.
    		writer.WriteAttribute("CUSTOMER_UNIQUE_ID", CustomerUniqueIdReference);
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

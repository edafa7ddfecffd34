/*
 * Carries one query message with a position, an odometer reading, route and order references and a
 * start time, and writes it as XML. Apart from its DcsMessage number, its fields and written
 * attributes match those of the order-based disposal message, minus the two Pto fields. WriteXml
 * calls the base class first and then writes six attributes onto the DCS_MESSAGE root opened by
 * the serializer.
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
    /// Every message class here names its root DCS_MESSAGE, so the root element alone does not tell
    /// which message a document holds.
    /// </summary>
    [Serializable]
    [XmlRoot("DCS_MESSAGE")]
    [DcsMessage(2, DcsMessageType.Query)]
    public class StartDisposalWithoutOrderMessage : DcsMessage, IStartMessage, IHasRouteUniqueIdReference, IXmlSerializable, IJsonSerializable, IStartEndMessage, ICoordinateMessage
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

    	void IXmlSerializable.ReadXml(XmlReader reader)
    	{
    	}

    	void IXmlSerializable.WriteXml(XmlWriter writer)
    	{
    		StartWrite(writer);
    		// The values are written as attributes in this call order, ending with START_TIME.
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

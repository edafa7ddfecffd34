/*
 * Carries one query message with a position, an odometer reading, a shift and shift sequence,
 * route and order references, a cost department, a start time and a reason as text and as a
 * number, and writes it as XML. WriteXml runs the base-class step and then adds eight attributes
 * to the DCS_MESSAGE root opened by the serializer, two of them string-valued. As in the other
 * message classes, every setter stores its value unchecked.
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
    /// Besides the interfaces shared by the other start messages, this class also declares
    /// IHasShift.
    /// </summary>
    [Serializable]
    [XmlRoot("DCS_MESSAGE")]
    [DcsMessage(147, DcsMessageType.Query)]
    public class StartMiscelleneousActionsMessage : DcsMessage, IStartMessage, IHasRouteUniqueIdReference, IHasShift, IXmlSerializable, IJsonSerializable, IStartEndMessage, ICoordinateMessage
    {
    	private int? xCoord;
    	private int? yCoord;
    	private int? odoMeter;
    	private string shift;
    	private int? routeUniqueIdReference;
    	private int? orderUniqueIdReference;
    	private int? shiftSequence;
    	private string costDept;
    	private DateTime? startTime;
    	private string reason;
    	private int? menuReason;
    	private static Dictionary<string, int> xmlElementMappings;
    	private static Dictionary<string, int> jsonElementMappings;

    	public int? XCoord { get { return xCoord; } set { xCoord = value; } }
    	public int? YCoord { get { return yCoord; } set { yCoord = value; } }
    	public int? OdoMeter { get { return odoMeter; } set { odoMeter = value; } }
    	public string Shift { get { return shift; } set { shift = value; } }
    	public int? RouteUniqueIdReference { get { return routeUniqueIdReference; } set { routeUniqueIdReference = value; } }
    	public int? OrderUniqueIdReference { get { return orderUniqueIdReference; } set { orderUniqueIdReference = value; } }
    	public int? ShiftSequence { get { return shiftSequence; } set { shiftSequence = value; } }
    	public string CostDept { get { return costDept; } set { costDept = value; } }
    	public DateTime? StartTime { get { return startTime; } set { startTime = value; } }
    	public string Reason { get { return reason; } set { reason = value; } }
    	public int? MenuReason { get { return menuReason; } set { menuReason = value; } }

    	void IXmlSerializable.ReadXml(XmlReader reader)
    	{
    	}

    	void IXmlSerializable.WriteXml(XmlWriter writer)
    	{
    		StartWrite(writer);
    		writer.WriteAttribute("XCOORD", XCoord);
    		writer.WriteAttribute("YCOORD", YCoord);
    		writer.WriteAttribute("ODOMETER", OdoMeter);
    		// SHIFT is written between ODOMETER and ROUTE_UNIQUE_ID, the one place where this
    		// message departs from the attribute order shared by the other start messages.
    		writer.WriteAttribute("SHIFT", Shift);
    		writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
    		writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
    		writer.WriteAttribute("START_TIME", StartTime);
    		// REASON follows START_TIME, so it is the last attribute on the element.
    		writer.WriteAttribute("REASON", Reason);
    	}

    	void IJsonSerializable.ReadJson(JsonReader reader)
    	{
    	}

    	void IJsonSerializable.WriteJson(JsonWriter writer)
    	{
    	}
    }
}

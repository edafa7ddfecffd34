// Part of the DCS back-office stand-in: the check of the containers a device puts on or off its truck. A
// ContainerExchange (55: RecordSet with ON_OFF, CONTAINER_NO, ORDERLINE_REF) is answered with a
// ForceContainerExchange (56) naming the same container; the answer carries REJECT_REASON when the container
// is refused: a container taken on the truck (ON) must be the one its order line names (CONTAINER_NBR of the
// day's order line, when it names one; else any), reason 1; a container set off it (OFF) must be one of the
// yard's containers (the data file's CONTAINERS section, CONTAINER NUMBER="..."), reason 2.
using System;
using System.Linq;
using System.Xml.Linq;

namespace DcsBackOffice
{
	public partial class BackOffice
	{
		[Message(55)]
		private void CheckContainer(DeviceSession session, XElement exchange)
		{
			var record = exchange.Element("RecordSet");
			if (record == null)
				return;
			var on = (string)record.Element("ON_OFF") == "ON";
			var container = (string)record.Element("CONTAINER_NO") ?? "";
			var line = Day.Descendants("DCS_MESSAGE").FirstOrDefault(m => (int?)m.Attribute("MESSAGE_TYPE") == 9
				&& (string)m.Element("ORDER_LINE_UNIQUE_REFERENCE") == (string)record.Element("ORDERLINE_REF"));
			var expected = line == null ? null : (string)line.Element("CONTAINER_NBR");
			var yard = Day.Elements("CONTAINERS").Elements("CONTAINER").Select(c => (string)c.Attribute("NUMBER")).ToList();
			var refused = on ? !string.IsNullOrEmpty(expected) && !Same(expected, container)
				: yard.Count > 0 && !yard.Any(c => Same(c, container));
			var answer = new XElement("RecordSet", new XElement("ON_OFF", on ? "ON" : "OFF"), new XElement("CONTAINER_NO", container));
			if (refused)
				answer.Add(new XElement("REJECT_REASON", on ? 1 : 2));
			answer.Add(record.Elements().Where(e => e.Name == "ORDER_REF" || e.Name == "ORDERLINE_REF"));
			Queue(session, new[] { new XElement("DCS_MESSAGE", new XAttribute("MESSAGE_TYPE", 56), answer) });
		}

		private static bool Same(string a, string b)
		{
			return string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
		}
	}
}

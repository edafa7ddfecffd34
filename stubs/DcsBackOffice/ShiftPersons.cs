// Part of the DCS back-office stand-in: a person joining a truck's shift. A shift-person-on request
// (ShiftPersonOn 109, its DRIVER_NUMBER and DRIVER_SEQUENCE) is answered with the confirmation (109,
// DRIVER_SEQUENCE, DRIVER_NAME, DRIVER as elements) when the data file's PERSONS section knows the number,
// else with the rejection (ShiftPersonOnReject 111, DRIVER_SEQUENCE and REJECT_REASON).
using System.Linq;
using System.Xml.Linq;

namespace DcsBackOffice
{
	public partial class BackOffice
	{
		[Message(109)]
		private void ShiftPersonOn(DeviceSession session, XElement request)
		{
			var number = (string)request.Attribute("DRIVER_NUMBER");
			var sequence = (string)request.Attribute("DRIVER_SEQUENCE");
			var person = Day.Elements("PERSONS").Elements("PERSON").FirstOrDefault(p => (string)p.Attribute("NUMBER") == number);
			var answer = person == null
				? new XElement("DCS_MESSAGE", new XAttribute("MESSAGE_TYPE", 111), new XElement("DRIVER_SEQUENCE", sequence),
					new XElement("REJECT_REASON", string.Format("Person {0} is not known", number)))
				: new XElement("DCS_MESSAGE", new XAttribute("MESSAGE_TYPE", 109), new XElement("DRIVER_SEQUENCE", sequence),
					new XElement("DRIVER_NAME", (string)person.Attribute("NAME")), new XElement("DRIVER", number));
			Queue(session, new[] { answer });
		}
	}
}

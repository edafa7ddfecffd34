/*
 * Carries the confirmation of a shift start: a driver sequence, a driver name and a driver number,
 * each as a child element. ReadXml skips the whole element when StartRead returns true; otherwise
 * it assigns the three known children and skips any others. WriteXml writes the same three
 * children back after StartWrite, and ReadJson passes the reader to ReadJsonFields.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Xml;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	/// <summary>
	/// Number 109 is also used by ShiftPersonOnMessage as a Query. The number only becomes unique
	/// when paired with the Command type.
	/// </summary>
	[DcsMessage(109, DcsMessageType.Command)]
	[XmlRoot("DCS_MESSAGE")]
	[Serializable]
	public class ShiftPersonOnConfirmMessage : DcsMessage, IHasDriverSequence, IXmlSerializable, IJsonSerializable, IDcsMessage
	{
#region Properties

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _driverSequence;
		// DriverSequence
		public int? DriverSequence
		{
			get { return _driverSequence; } set { _driverSequence = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _driverName;
		// DriverName
		public string DriverName
		{
			get { return _driverName; } set { _driverName = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _driver;
		// Driver
		public int? Driver
		{
			get { return _driver; } set { _driver = value; }
		}

		#endregion


		#region IXmlSerializable implementation

		void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
		{
			if (StartRead(reader, false))
			{
				reader.Skip();
				return;
			}
			reader.ReadStartElement();
			while (reader.MoveToContent() == XmlNodeType.Element)
			{
				// Matching is on the qualified Name, so a prefixed child such as p:DRIVER goes to
				// Skip, unlike RouteMessage, which matches on LocalName.
				switch (reader.Name)
				{
					case "DRIVER_SEQUENCE": DriverSequence = reader.ReadNullableElementContentAsInt(); break;
					case "DRIVER_NAME": DriverName = reader.ReadElementContentAsString(); break;
					// A repeated DRIVER element overwrites the earlier value, and an absent one
					// leaves Driver as it was before the call.
					case "DRIVER": Driver = reader.ReadNullableElementContentAsInt(); break;
					default: reader.Skip(); break;
				}
			}
			// Consumes the closing tag of the message, so the reader ends past this message.
			reader.ReadEndElement();
		}

		void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
			StartWrite(writer);
			// These names must match the case labels in ReadXml for a confirmation to read back
			// into the same properties.
			WriteXmlElement(writer, "DRIVER_SEQUENCE", DriverSequence);
			WriteXmlElement(writer, "DRIVER_NAME", DriverName);
			WriteXmlElement(writer, "DRIVER", Driver);
		}

		#endregion


		#region IJsonSerializable implementation

		void IJsonSerializable.ReadJson(Newtonsoft.Json.JsonReader reader)
		{
			ReadJsonFields(reader);
		}

		void IJsonSerializable.WriteJson(Newtonsoft.Json.JsonWriter writer)
		{
		}

		#endregion
	}
}

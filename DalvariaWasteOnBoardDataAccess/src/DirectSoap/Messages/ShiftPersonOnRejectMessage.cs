/*
 * Carries the rejection of a shift start: a driver sequence and a reject reason, both as child
 * elements. ReadXml skips the whole element when StartRead returns true; otherwise it assigns the
 * two known children, skips any others and consumes the end tag. WriteXml writes both children
 * after StartWrite, and ReadJson hands the reader to ReadJsonFields.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Xml;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	/// <summary>
	/// Number 111 as a Command. The attribute order differs from the sibling classes, which has no
	/// effect on attributes.
	/// </summary>
	[XmlRoot("DCS_MESSAGE")]
	[DcsMessage(111, DcsMessageType.Command)]
	[Serializable]
	public class ShiftPersonOnRejectMessage : DcsMessage, IHasDriverSequence, IXmlSerializable, IJsonSerializable, IDcsMessage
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
		private string _rejectReason;
		// RejectReason
		public string RejectReason
		{
			get { return _rejectReason; } set { _rejectReason = value; }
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
				// Matching is on the qualified Name, so only unprefixed DRIVER_SEQUENCE and
				// REJECT_REASON are taken. A repeated child overwrites the earlier value.
				switch (reader.Name)
				{
					case "DRIVER_SEQUENCE": DriverSequence = reader.ReadNullableElementContentAsInt(); break;
					// An empty REJECT_REASON element yields an empty string, not null.
					case "REJECT_REASON": RejectReason = reader.ReadElementContentAsString(); break;
					default: reader.Skip(); break;
				}
			}
			reader.ReadEndElement();
		}

		void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
			// DRIVER_SEQUENCE has the same element name as in ShiftPersonOnConfirmMessage, so a
			// reply of either kind carries the sequence under one name.
			StartWrite(writer);
			WriteXmlElement(writer, "DRIVER_SEQUENCE", DriverSequence);
			WriteXmlElement(writer, "REJECT_REASON", RejectReason);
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

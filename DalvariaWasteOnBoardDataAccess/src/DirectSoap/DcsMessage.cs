using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using Newtonsoft.Json;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	/// <summary>
	/// Base for all messages exchanged with the server; serializable so queued messages survive
	/// being stored.
	/// </summary>
	[Serializable]
	public abstract partial class DcsMessage : IDcsMessage
	{
		/// <summary>
		/// The session is excluded from serialization, so it must be set again after a message is
		/// restored.
		/// </summary>
		[NonSerialized]
		private SessionDal m_Session;
		private string m_MessageId;
		private string m_MobileId;
		private string m_Id;
		private DateTime m_CreatedDateTime;
		private DateTime? m_StartTime;
		private DateTime? m_EndTime;
		private int m_Status;
		private int m_Priority;
		private string m_DcsGroup;
		/// <summary>
		/// Tracks where the message is in the send cycle, separately from the server-side Status.
		/// </summary>
		private SendStatus m_SendStatus;
		private int m_MessageType;
		/// <summary>
		/// Selects whether the payload goes through file transfer instead of the normal message
		/// path.
		/// </summary>
		private bool m_useFileTransfer;
		private const string LogSource = "DcsMessage";
		/// <summary>
		/// Static, so the same character table is shared by every message instance.
		/// </summary>
		private static Dictionary<string, int> _asciiCharactersTables = null;

		/// <summary>
		/// The number identifies the message type and is fixed for each subclass.
		/// </summary>
		protected DcsMessage(int number)
		{
			m_MessageType = number;
			m_CreatedDateTime = DateTime.Now;
			m_SendStatus = SendStatus.Init;
		}

		/// <summary>
		/// Subclasses name their number in their DcsMessage attribute.
		/// </summary>
		protected DcsMessage()
		{
			var attribute = (DcsMessageAttribute)Attribute.GetCustomAttribute(GetType(), typeof(DcsMessageAttribute));
			m_MessageType = attribute != null ? attribute.MessageId : 0;
			m_CreatedDateTime = DateTime.Now;
			m_SendStatus = SendStatus.Init;
		}

		#region Id property
		public SessionDal SessionDal
		{
			get { return m_Session; }
			set
			{
				m_Session = value;
			}
		}

		public string MessageId
		{
			get { return m_MessageId; }
			set
			{
				m_MessageId = value;
			}
		}

		public string MobileId
		{
			get { return m_MobileId; }
			set
			{
				m_MobileId = value;
			}
		}

		public string Id
		{
			get { return m_Id; }
			set
			{
				m_Id = value;
			}
		}

		public DateTime CreatedDateTime
		{
			get { return m_CreatedDateTime; }
			set
			{
				m_CreatedDateTime = value;
			}
		}
		#endregion

		public int Status
		{
			get { return m_Status; }
			set
			{
				m_Status = value;
			}
		}

		public int Priority
		{
			get { return m_Priority; }
			set
			{
				m_Priority = value;
			}
		}

		public string DcsGroup
		{
			get { return m_DcsGroup; }
			set
			{
				m_DcsGroup = value;
			}
		}

		public int MessageType
		{
			get { return m_MessageType; }
			set
			{
				m_MessageType = value;
			}
		}

		/// <summary>
		/// Lets a message be held back until this time instead of going out at once.
		/// </summary>
		internal DateTime PreferredSendTime { get; set; }
		internal bool IsSeparator { get; set; }
		#region Send status

		internal SendStatus SendStatus
		{
			get { return m_SendStatus; }
			set
			{
				m_SendStatus = value;
			}
		}
		#endregion

		/// <summary>
		/// Start and end of what the message reports; subclasses keep their own names for them.
		/// </summary>
		public DateTime? StartTime
		{
			get { return m_StartTime; }
			set { m_StartTime = value; }
		}

		public DateTime? EndTime
		{
			get { return m_EndTime; }
			set { m_EndTime = value; }
		}

		#region Sending events
		/// <summary>
		/// Send hooks; subclasses override them to react before sending, on failure, or on success.
		/// </summary>
		public virtual void OnBeforeSend()
		{
			m_SendStatus = SendStatus.Sending;
		}

		public virtual void OnSendFailed(Exception exception)
		{
			m_SendStatus = SendStatus.SendFailed;
		}

		public virtual void OnSendSucceed()
		{
			m_SendStatus = SendStatus.SendSucced;
		}
		#endregion

		#region Header
		/// <summary>
		/// The header travels as attributes of the DCS_MESSAGE element (XML) or as the first
		/// properties of the message object (JSON), always in this order.
		/// </summary>
		internal static readonly string[] HeaderNames = { "MESSAGE_TYPE", "MESSAGE_ID", "MOBILE_ID", "ID", "STATUS", "PRIORITY", "DCS_GROUP", "CREATED" };

		private string[] GetHeaderValues()
		{
			return new[] { m_MessageType.ToString(CultureInfo.InvariantCulture), m_MessageId, m_MobileId, m_Id,
				m_Status.ToString(CultureInfo.InvariantCulture), m_Priority.ToString(CultureInfo.InvariantCulture), m_DcsGroup,
				XmlConvert.ToString(m_CreatedDateTime, XmlDateTimeSerializationMode.RoundtripKind) };
		}

		private void SetHeaderValue(string name, string value)
		{
			if (value == null)
				return;
			switch (name)
			{
				case "MESSAGE_TYPE": m_MessageType = int.Parse(value, CultureInfo.InvariantCulture); break;
				case "MESSAGE_ID": m_MessageId = value; break;
				case "MOBILE_ID": m_MobileId = value; break;
				case "ID": m_Id = value; break;
				case "STATUS": m_Status = int.Parse(value, CultureInfo.InvariantCulture); break;
				case "PRIORITY": m_Priority = int.Parse(value, CultureInfo.InvariantCulture); break;
				case "DCS_GROUP": m_DcsGroup = value; break;
				case "CREATED": m_CreatedDateTime = XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.RoundtripKind); break;
			}
		}
		#endregion

		protected virtual void SerializeXmlHeader(System.Xml.XmlWriter writer)
		{
			var values = GetHeaderValues();
			for (int i = 0; i < HeaderNames.Length; i++)
				if (values[i] != null)
					writer.WriteAttributeString(HeaderNames[i], values[i]);
		}

		protected virtual void DeserializeXmlHeader(System.Xml.XmlReader reader)
		{
			foreach (var name in HeaderNames)
				SetHeaderValue(name, reader.GetAttribute(name));
		}

		/// <summary>
		/// The raw overloads write the value without escaping, so the caller must supply valid XML
		/// content.
		/// </summary>
		protected void WriteElementStringRaw(System.Xml.XmlWriter writer, string element, string value)
		{
			writer.WriteStartElement(element);
			writer.WriteRaw(value);
			writer.WriteEndElement();
		}

		protected void WriteElementStringRaw(System.Xml.XmlWriter writer, string element, byte[] value)
		{
			writer.WriteStartElement(element);
			writer.WriteBase64(value, 0, value.Length);
			writer.WriteEndElement();
		}

		protected void WriteElementString(System.Xml.XmlWriter writer, string element, string value)
		{
			writer.WriteElementString(element, value);
		}

		#region Reading and writing
		/// <summary>
		/// Positions the reader on the message element and reads the header from its attributes;
		/// the caller reads its own attributes next. Returns whether the element is empty.
		/// </summary>
		protected bool StartRead(XmlReader reader, bool readToContent)
		{
			reader.MoveToContent();
			DeserializeXmlHeader(reader);
			return reader.IsEmptyElement;
		}

		/// <summary>
		/// Positions the reader inside the message object and reads the header properties that
		/// StartWrite put first; onRoot tells whether there is an object to read on.
		/// </summary>
		protected bool StartRead(JsonReader reader, bool readToContent, out bool onRoot)
		{
			if (reader.TokenType == JsonToken.None)
				reader.Read();
			onRoot = reader.TokenType == JsonToken.StartObject;
			if (!onRoot)
				return true;
			foreach (var name in HeaderNames)
			{
				if (!reader.Read() || reader.TokenType != JsonToken.PropertyName || (string)reader.Value != name)
					throw new JsonSerializationException("DCS message header property " + name + " expected at " + reader.Path);
				SetHeaderValue(name, reader.ReadAsString());
			}
			return false;
		}

		/// <summary>
		/// Writes the header on the open message element; the caller's attributes follow.
		/// </summary>
		protected void StartWrite(XmlWriter writer)
		{
			SerializeXmlHeader(writer);
		}

		/// <summary>
		/// Writes the header as the first properties of the open message object.
		/// </summary>
		protected void StartWrite(JsonWriter writer)
		{
			var values = GetHeaderValues();
			for (int i = 0; i < HeaderNames.Length; i++)
			{
				writer.WritePropertyName(HeaderNames[i]);
				writer.WriteValue(values[i]);
			}
		}

		/// <summary>
		/// Writes one element per set value; a null value writes nothing.
		/// </summary>
		protected void WriteXmlElement(XmlWriter writer, string element, string value)
		{
			if (value != null)
				writer.WriteElementString(element, value);
		}

		protected void WriteXmlElement(XmlWriter writer, string element, int? value)
		{
			if (value != null)
				writer.WriteElementString(element, XmlConvert.ToString(value.Value));
		}

		protected void WriteXmlElement<T>(XmlWriter writer, string element, T? value) where T : struct, IConvertible
		{
			if (value != null)
				writer.WriteElementString(element, value.Value.ToInt32(CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
		}

		public XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Messages that are only ever sent bring no reader of their own: reading one takes the
		/// header and passes over the rest of the element.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			StartRead(reader, false);
			reader.Skip();
		}

		/// <summary>
		/// A message whose fields travel as child elements reads its JSON object (the flat form
		/// MomMessage writes) through its own XML reader.
		/// </summary>
		protected void ReadJsonFields(JsonReader reader)
		{
			using (var xml = DirectMOM.Transport.MomMessage.ReadMessage(reader).CreateReader())
			{
				xml.MoveToContent();
				((System.Xml.Serialization.IXmlSerializable)this).ReadXml(xml);
			}
		}

		public void ReadJson(JsonReader reader)
		{
			bool onRoot;
			StartRead(reader, false, out onRoot);
			while (onRoot && reader.Read() && reader.TokenType == JsonToken.PropertyName)
				reader.Skip();
		}
		#endregion
	}
}

using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectMOM
{
	public class DataBlock
	{
		/// <summary>
		/// A block of message data with its identifier and a flag marking the final block.
		/// </summary>
		public DataBlock(byte[] data, int id, bool last)
		{
		}

		public DataBlock(byte[] data, int header)
		{
		}

		public byte[] Buffer { get; private set; }

		public int Id { get; private set; }

		public bool Last { get; private set; }
	}

	/// <summary>
	/// Device details whose values can be set by callers but not read back from outside.
	/// </summary>
	public class DeviceInformation
	{
		public DeviceInformation()
		{
		}

		public string OsVersion { set; private get; }

		public string DeviceModel { set; private get; }
	}
}

namespace Dalvaria.WasteOnBoard.DataAccess.DirectMOM.Transport
{
	/// <summary>
	/// Converts messages between XML elements and JSON through Newtonsoft.Json readers and writers.
	/// </summary>
	public static class MomMessage
	{
		static readonly HashSet<string> IgnoreList = null;

		private static void WriteInt(Newtonsoft.Json.JsonWriter writer, XElement element)
		{
		}

		private static void WriteString(Newtonsoft.Json.JsonWriter writer, XElement element)
		{
		}

		/// <summary>
		/// Result of converting to XML, holding the acknowledgements gathered and the resulting XML
		/// text.
		/// </summary>
		public class XmlResult
		{
			public XmlResult(List<string> acks, string xml)
			{
			}

			public List<string> Acks { get; private set; }

			public string Xml { get; private set; }
		}

		private static void ReadDateTimeElmentForDcsMessage(Newtonsoft.Json.JsonTextReader reader, XElement elem, string name)
		{
		}

		private static void ReadIntElement(Newtonsoft.Json.JsonTextReader reader, XElement elem, string name)
		{
		}

		private static void ReadStringElement(Newtonsoft.Json.JsonTextReader reader, XElement elem, string name)
		{
		}

		private static void AddElement(XElement elem, string name, string value)
		{
		}

		private static void Consume(Newtonsoft.Json.JsonTextReader reader)
		{
		}

		private static void Consume(Newtonsoft.Json.JsonTextReader reader, Newtonsoft.Json.JsonToken tokenType)
		{
		}
	}
}

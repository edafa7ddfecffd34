/*
 * Pairs an inner exception with the response text; passing a null message leaves Exception to
 * supply its default text.
 */
using System;
using System.IO.Compression;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.DataAccess.MomServer;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Transport
{
	public class TransportException : Exception
	{
		public TransportException(string responseText, Exception innerException)
			: base(null, innerException)
		{
			ResponseText = responseText;
		}

		public string ResponseText
		{
			get; private set;
		}
	}
}

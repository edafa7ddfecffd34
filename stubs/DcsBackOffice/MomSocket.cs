// Part of the DCS back-office stand-in: the message server's (MOM) address, on a port of its own (MomUrl).
// It carries the same DCS traffic as the conventional form over a websocket: the app's MomServerTransport
// opens ws://host:port/?session=KEY (the key its device authentication got) and sends each DCS message as
// one JSON text (the flat form of DalvariaWasteOnBoardDataAccess DirectMOM MomMessage); every half second the texts received (a batch: none
// for 100 ms after) are taken as DCS messages of the session, and what the session's queue holds goes back as one
// JSON array (so `send FILE` reaches the device). An unknown session, or one whose key ends (expire), is closed with 1008
// (policy violation). Mono's HttpListener cannot accept a websocket, so this port is a small TCP server that
// does the websocket handshake and framing (RFC 6455) itself; any other request on it (the MOM SOAP service)
// is handed on to the stand-in's HTTP address as it is.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Dalvaria.WasteOnBoard.DataAccess.DirectMOM.Transport;

namespace DcsBackOffice
{
	public partial class BackOffice
	{
		private TcpListener m_momListener;

		/// <summary>
		/// The message server's address, "http://127.0.0.1:PORT/", once StartMom ran.
		/// </summary>
		public string MomUrl { get; private set; }

		/// <summary>
		/// Listens for the message server's connections on that port of 127.0.0.1 (0: a free one); Start
		/// runs first.
		/// </summary>
		public void StartMom(int port)
		{
			m_momListener = new TcpListener(IPAddress.Loopback, port);
			m_momListener.Start();
			MomUrl = string.Format(CultureInfo.InvariantCulture, "http://127.0.0.1:{0}/", ((IPEndPoint)m_momListener.LocalEndpoint).Port);
			new Thread(AcceptMom) { IsBackground = true }.Start(m_momListener);
		}

		private void AcceptMom(object state)
		{
			var listener = (TcpListener)state;
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return; // stopped
				}
				new Thread(() => ServeMom(client)) { IsBackground = true }.Start();
			}
		}

		private void ServeMom(TcpClient client)
		{
			using (client)
			using (var stream = client.GetStream())
			{
				try
				{
					var head = ReadHead(stream);
					if (head == null)
						return;
					string upgrade;
					if (head.Item2.TryGetValue("upgrade", out upgrade) && upgrade.Equals("websocket", StringComparison.OrdinalIgnoreCase))
						ServeSocket(stream, head.Item1, head.Item2);
					else
						HandOn(stream, head.Item1, head.Item2);
				}
				catch (IOException)
				{
					// the device went away
				}
			}
		}

		/// <summary>
		/// The request line ("GET /path HTTP/1.1") and the headers (names in lower case), or null at the end.
		/// </summary>
		private static Tuple<string, Dictionary<string, string>> ReadHead(Stream stream)
		{
			var lines = new List<string>();
			var line = new StringBuilder();
			int b;
			while ((b = stream.ReadByte()) >= 0)
			{
				if (b == '\n')
				{
					var text = line.ToString().TrimEnd('\r');
					if (text.Length == 0)
						break;
					lines.Add(text);
					line.Clear();
				}
				else
					line.Append((char)b);
			}
			if (lines.Count == 0)
				return null;
			var headers = lines.Skip(1).Select(l => l.Split(new[] { ':' }, 2)).Where(p => p.Length == 2)
				.GroupBy(p => p[0].Trim().ToLowerInvariant()).ToDictionary(g => g.Key, g => g.First()[1].Trim());
			return Tuple.Create(lines[0], headers);
		}

		/// <summary>
		/// Sends the request on to the stand-in's HTTP address and its answer back.
		/// </summary>
		private void HandOn(Stream stream, string requestLine, Dictionary<string, string> headers)
		{
			var parts = requestLine.Split(' ');
			string length;
			var body = new byte[headers.TryGetValue("content-length", out length) ? int.Parse(length, CultureInfo.InvariantCulture) : 0];
			for (int read = 0; read < body.Length;)
				read += stream.Read(body, read, body.Length - read);
			var request = (HttpWebRequest)WebRequest.Create(Url.TrimEnd('/') + parts[1]);
			request.Method = parts[0];
			string value;
			if (headers.TryGetValue("content-type", out value))
				request.ContentType = value;
			if (headers.TryGetValue("soapaction", out value))
				request.Headers["SOAPAction"] = value;
			if (body.Length > 0)
				using (var requestStream = request.GetRequestStream())
					requestStream.Write(body, 0, body.Length);
			HttpWebResponse response;
			try
			{
				response = (HttpWebResponse)request.GetResponse();
			}
			catch (WebException e)
			{
				response = (HttpWebResponse)e.Response;
			}
			using (response)
			{
				var answer = new MemoryStream();
				response.GetResponseStream().CopyTo(answer);
				var headText = string.Format(CultureInfo.InvariantCulture, "HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: close\r\n\r\n",
					(int)response.StatusCode, response.StatusDescription, response.ContentType, answer.Length);
				var bytes = Encoding.ASCII.GetBytes(headText);
				stream.Write(bytes, 0, bytes.Length);
				answer.WriteTo(stream);
			}
		}

		/// <summary>
		/// The websocket of a session: the handshake, then each text received is taken in and the
		/// session's queue is sent, until either side closes.
		/// </summary>
		private void ServeSocket(Stream stream, string requestLine, Dictionary<string, string> headers)
		{
			var accept = Convert.ToBase64String(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(headers["sec-websocket-key"] + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
			var handshake = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
			stream.Write(handshake, 0, handshake.Length);

			var query = requestLine.Split(' ')[1];
			var key = Uri.UnescapeDataString(query.Substring(query.IndexOf("session=", StringComparison.Ordinal) + "session=".Length).Split('&')[0]);
			DeviceSession session;
			lock (m_syncRoot)
				m_sessions.TryGetValue(key, out session);
			var sendLock = new object();
			var ended = false;
			Action close = () =>
			{
				Print("MOM websocket of unknown session " + key + ": closed");
				WriteFrame(stream, sendLock, 8, BitConverter.GetBytes((short)IPAddress.HostToNetworkOrder((short)1008)).Concat(Encoding.UTF8.GetBytes("unknown session")).ToArray());
			};
			if (session == null)
			{
				close();
				return;
			}
			Print(string.Format("MOM websocket opened for truck {0} (session {1})", session.TruckNumber, key));
			// a session whose key ended (expire) is closed as an unknown one; the device's close ends the loop
			Action<IEnumerable<XElement>> exchange = received =>
			{
				List<XElement> answer;
				lock (sendLock)
				{
					if (ended)
						return;
					try
					{
						answer = Exchange(key, received);
					}
					catch (UnauthorizedAccessException)
					{
						ended = true;
						close();
						return;
					}
				}
				if (answer.Count > 0)
					WriteFrame(stream, sendLock, 1, Encoding.UTF8.GetBytes("[" + string.Join(",", answer.Select(MomMessage.ToJson)) + "]"));
			};
			// what the device sent together (its texts, none for 100 ms after) is taken in as one batch, as the conventional
			// form posts it, and answered together
			var pending = new List<XElement>();
			var lastText = DateTime.MinValue;
			Func<XElement[]> takePending = () => { lock (pending) { var sent = DateTime.UtcNow - lastText < TimeSpan.FromMilliseconds(100) ? new XElement[0] : pending.ToArray(); pending.RemoveRange(0, sent.Length); return sent; } };
			using (new Timer(state => { try { exchange(takePending()); } catch (Exception) { } }, null, 500, 500))
			{
				while (true)
				{
					var frame = ReadFrame(stream);
					if (frame == null || frame.Item1 == 8)
						break;
					if (frame.Item1 == 9)
						WriteFrame(stream, sendLock, 10, frame.Item2);
					else if (frame.Item1 == 1)
						lock (pending)
						{
							pending.AddRange(DcsMessages(XElement.Parse(MomMessage.ToXml(Encoding.UTF8.GetString(frame.Item2)).Xml)).Select(AsSent));
							lastText = DateTime.UtcNow;
						}
				}
			}
			Print(string.Format("MOM websocket closed for truck {0}", session.TruckNumber));
		}

		/// <summary>
		/// A message the device sent, with its fields as attributes (one with elements of its own as that element), as
		/// the conventional form carries them.
		/// </summary>
		private static XElement AsSent(XElement message)
		{
			return new XElement(message.Name, message.Attributes(), message.Elements().Select(field => field.HasElements ? (object)field : new XAttribute(field.Name, field.Value)));
		}

		/// <summary>
		/// One whole message: its opcode and (unmasked) payload, continuation frames joined; null at the end.
		/// </summary>
		private static Tuple<int, byte[]> ReadFrame(Stream stream)
		{
			var payload = new MemoryStream();
			int opcode = -1;
			while (true)
			{
				var head = ReadBytes(stream, 2);
				if (head == null)
					return null;
				if (opcode < 0 || (head[0] & 0x0F) != 0)
					opcode = head[0] & 0x0F;
				long length = head[1] & 0x7F;
				if (length >= 126)
				{
					var extended = ReadBytes(stream, length == 126 ? 2 : 8);
					length = extended.Aggregate(0L, (sum, b) => (sum << 8) | b);
				}
				var mask = (head[1] & 0x80) != 0 ? ReadBytes(stream, 4) : null;
				var data = ReadBytes(stream, (int)length);
				if (data == null)
					return null;
				for (int i = 0; mask != null && i < data.Length; i++)
					data[i] ^= mask[i % 4];
				payload.Write(data, 0, data.Length);
				if ((head[0] & 0x80) != 0)
					return Tuple.Create(opcode, payload.ToArray());
			}
		}

		private static byte[] ReadBytes(Stream stream, int count)
		{
			var bytes = new byte[count];
			for (int read = 0, n; read < count; read += n)
				if ((n = stream.Read(bytes, read, count - read)) <= 0)
					return null;
			return bytes;
		}

		/// <summary>
		/// One unmasked, final frame (a server's frames are not masked).
		/// </summary>
		private static void WriteFrame(Stream stream, object sendLock, int opcode, byte[] payload)
		{
			var frame = new MemoryStream();
			frame.WriteByte((byte)(0x80 | opcode));
			if (payload.Length < 126)
				frame.WriteByte((byte)payload.Length);
			else if (payload.Length <= ushort.MaxValue)
			{
				frame.WriteByte(126);
				frame.WriteByte((byte)(payload.Length >> 8));
				frame.WriteByte((byte)payload.Length);
			}
			else
			{
				frame.WriteByte(127);
				for (int shift = 56; shift >= 0; shift -= 8)
					frame.WriteByte((byte)((long)payload.Length >> shift));
			}
			frame.Write(payload, 0, payload.Length);
			lock (sendLock)
				frame.WriteTo(stream);
		}
	}
}

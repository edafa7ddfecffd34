/*
 * Tests the HTTP DAL's outgoing queue against LocalBackOffice, a small HttpListener server that
 * records every request document it receives and answers with whatever the given function returns.
 * One test queues a driver message. The message stays queued while the server's answer
 * acknowledges nothing, then is archived and marked delivered once it is acknowledged. The other
 * test points the DAL at a port with no listener: the message stays queued and the DAL reports
 * itself offline.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Xml.Linq;
using Dalvaria.WasteOnBoard.Model;
using Xunit;
using HttpSessionDal = Dalvaria.WasteOnBoard.DataAccess.DirectHttp.SessionDal;

namespace WasteOnBoard.Tests.DataAccess
{
	public class HttpSessionDalTests
	{
		/// <summary>
		/// A back office on 127.0.0.1: it keeps each posted request document and answers what
		/// the given function makes of it.
		/// </summary>
		sealed class LocalBackOffice : IDisposable
		{
			private readonly HttpListener m_listener = new HttpListener();
			public readonly List<XElement> Received = new List<XElement>();
			public readonly string Url;

			public LocalBackOffice(Func<XElement, string> answer)
			{
				// Opens a listener on port 0 to get a free port, then closes it so HttpListener
				// can take that port.
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				var port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				Url = "http://127.0.0.1:" + port + "/";
				m_listener.Prefixes.Add(Url);
				m_listener.Start();
				// Serves requests one at a time on a pool thread until the listener stops.
				// GetContext throws once Dispose closes the listener, which ends the loop.
				Task.Run(() =>
				{
					while (m_listener.IsListening)
					{
						HttpListenerContext ctx;
						try { ctx = m_listener.GetContext(); } catch (Exception) { return; }
						var doc = XElement.Load(ctx.Request.InputStream);
						// The list is written from the serving task, hence the lock.
						lock (Received) Received.Add(doc);
						var body = System.Text.Encoding.UTF8.GetBytes(answer(doc));
						ctx.Response.ContentType = "text/xml";
						ctx.Response.OutputStream.Write(body, 0, body.Length);
						ctx.Response.Close();
					}
				});
			}

			public void Dispose()
			{
				m_listener.Close();
			}
		}

		[Fact]
		public void QueuedDriverMessageIsPostedAndItsAckEmptiesTheBuffer()
		{
			var ack = true;
			// Acknowledges every REPLY request it gets, while ack is on.
			using (var server = new LocalBackOffice(doc => "<Response><Ack>" + (ack ? string.Join(",",
				doc.Elements("Request").Where(r => (string)r.Attribute("process") == "REPLY").Select(r => (string)r.Attribute("id"))) : "") + "</Ack></Response>"))
			{
				var dal = new HttpSessionDal { ServerUrl = server.Url, RequestTimeout = 5000 };
				var session = new Session(dal);
				session.Key = "S-1";
				var message = new DriverMessage(DriverMessageSource.Driver, "T7", null) { Time = new DateTime(2026, 1, 2, 3, 4, 5) };

				// With nothing acknowledged, the flush fails and the message stays as the one
				// unsent message.
				ack = false;
				dal.SendDriverMessageToDispatcher(message);
				Assert.Equal(1, dal.UnsentMessageCount);
				Assert.False(dal.FlushAndWait());
				Assert.Equal(1, dal.UnsentMessageCount);

				// Once acknowledged, the message moves from the unsent buffer to the archive and
				// is marked delivered, and the DAL reports itself online.
				ack = true;
				Assert.True(dal.FlushAndWait());
				Assert.Equal(0, dal.UnsentMessageCount);
				Assert.Equal(1, dal.ArchivedMessageCount);
				Assert.Equal(DriverMessageStatus.Delivered, message.Status);
				Assert.Equal(OnlineState.Online, dal.IsOnline());

				// The last posted document holds the REPLY request with the session key and the
				// message time in ISO form. It ends with an ENDOFQUEUE request.
				var reply = server.Received.Last().Elements("Request").First(r => (string)r.Attribute("process") == "REPLY");
				Assert.Equal("S-1", (string)reply.Attribute("session"));
				Assert.Equal("2026-01-02T03:04:05", reply.Elements("Data").Single(d => (string)d.Attribute("name") == "Message.Time").Value);
				Assert.Equal("ENDOFQUEUE", (string)server.Received.Last().Elements("Request").Last().Attribute("process"));
			}
		}

		[Fact]
		public void UnreachableServerLeavesTheMessagesQueued()
		{
			// Takes a free port and releases it, so the DAL's server URL points at a port with no
			// listener.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			var port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			var dal = new HttpSessionDal { ServerUrl = "http://127.0.0.1:" + port + "/", RequestTimeout = 5000 };
			new Session(dal).Key = "S-2";
			// StartRun queues one message, which the failed flush leaves in the buffer.
			dal.StartRun(1234);

			Assert.False(dal.Flush());
			Assert.Equal(1, dal.UnsentMessageCount);
			Assert.Equal(OnlineState.Offline, dal.IsOnline());
		}
	}
}

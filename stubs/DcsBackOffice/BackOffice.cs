// Stand-in for the DCS back office, a dispatch server: a plain stand-in that lets the app's DCS data access
// (DalvariaWasteOnBoardDataAccess DirectSoap) run against it. It listens on 127.0.0.1, answers a device authentication with a new session
// key, prints one line per DCS message received, answers a shift request from its data file, keeps one
// outgoing queue per session that the app's polling collects, and takes console commands.
// Its parts join through three tables, filled from the methods of this partial class that carry
// [Route("/path")] (an HTTP path; "/path?p=name" is a REST adapter method), [Command("word")] (a console
// command) or [Message(number)] (a DCS message received): a later part adds a file with such methods.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap;

namespace DcsBackOffice
{
	/// <summary>
	/// A method that answers the HTTP requests to this path (the query's "p" value appended as "?p=name"
	/// picks one adapter method of a path).
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class RouteAttribute : Attribute
	{
		public RouteAttribute(string path)
		{
			Path = path;
		}

		public string Path { get; private set; }
	}

	/// <summary>
	/// A method that runs the console command of this name; it gets the rest of the line.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class CommandAttribute : Attribute
	{
		public CommandAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}

	/// <summary>
	/// A method that handles the DCS message of this number when a device sends it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class MessageAttribute : Attribute
	{
		public MessageAttribute(int number)
		{
			Number = number;
		}

		public int Number { get; private set; }
	}

	/// <summary>
	/// A device logged on with its truck and driver, and the DCS messages waiting for it.
	/// </summary>
	public sealed class DeviceSession
	{
		internal readonly List<XElement> Outgoing = new List<XElement>();

		internal DeviceSession(string key, string deviceId, string truckNumber, string driverId)
		{
			Key = key;
			DeviceId = deviceId;
			TruckNumber = truckNumber;
			DriverId = driverId;
		}

		public string Key { get; private set; }
		public string DeviceId { get; private set; }
		public string TruckNumber { get; private set; }
		public string DriverId { get; private set; }
	}

	public partial class BackOffice : IDisposable
	{
		public const int DefaultPort = 8090;

		/// <summary>
		/// The attributes of the DCS message header, left out where a message's fields are printed.
		/// </summary>
		private static readonly string[] HeaderNames = { "MESSAGE_TYPE", "MESSAGE_ID", "MOBILE_ID", "ID", "STATUS", "PRIORITY", "DCS_GROUP", "CREATED" };
		private const int PrintedFields = 8;

		private readonly object m_syncRoot = new object();
		private readonly Dictionary<string, Action<HttpListenerContext>> m_routes;
		private readonly Dictionary<string, Action<string>> m_commands;
		private readonly Dictionary<int, Action<DeviceSession, XElement>> m_messageHandlers;
		private readonly Dictionary<string, DeviceSession> m_sessions = new Dictionary<string, DeviceSession>();
		/// <summary>
		/// The class names of the app's DCS messages by number: those the device sends, those it receives.
		/// </summary>
		private readonly Dictionary<int, string> m_queryNames = new Dictionary<int, string>();
		private readonly Dictionary<int, string> m_commandNames = new Dictionary<int, string>();
		private HttpListener m_listener;

		public BackOffice()
		{
			m_routes = Handlers<RouteAttribute, string, Action<HttpListenerContext>>(a => a.Path);
			m_commands = Handlers<CommandAttribute, string, Action<string>>(a => a.Name);
			m_messageHandlers = Handlers<MessageAttribute, int, Action<DeviceSession, XElement>>(a => a.Number);
			foreach (var type in typeof(DcsMessage).Assembly.GetTypes())
				foreach (var attribute in type.GetCustomAttributesData().Where(a => a.AttributeType.Name == "DcsMessageAttribute"))
				{
					var names = (int)attribute.ConstructorArguments[1].Value == (int)DcsMessageType.Query ? m_queryNames : m_commandNames;
					names[(int)attribute.ConstructorArguments[0].Value] = type.Name;
				}
			Log = Console.Out;
		}

		/// <summary>
		/// Where the lines the stand-in prints go (standard output unless set).
		/// </summary>
		public TextWriter Log { get; set; }

		/// <summary>
		/// The address it listens on, "http://127.0.0.1:PORT/", once started.
		/// </summary>
		public string Url { get; private set; }

		/// <summary>
		/// The data file's day: its shifts.
		/// </summary>
		public XElement Day { get; private set; }

		/// <summary>
		/// The device that logged on last: console commands send to it.
		/// </summary>
		public DeviceSession LoggedOnDevice { get; private set; }

		/// <summary>
		/// Loads the data file and listens on the port of 127.0.0.1 (port 0: a free one).
		/// </summary>
		public void Start(int port, string dataFile)
		{
			Day = XElement.Load(dataFile);
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Url = string.Format(CultureInfo.InvariantCulture, "http://127.0.0.1:{0}/", port);
			m_listener = new HttpListener();
			m_listener.Prefixes.Add(Url);
			m_listener.Start();
			m_listener.BeginGetContext(Serve, m_listener);
		}

		public void Stop()
		{
			var listener = m_listener;
			m_listener = null;
			if (listener != null)
				listener.Close();
		}

		public void Dispose()
		{
			Stop();
		}

		/// <summary>
		/// Runs one console line: its first word names the command, the rest is its argument.
		/// </summary>
		public void Execute(string line)
		{
			var parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0)
				return;
			Action<string> command;
			if (!m_commands.TryGetValue(parts[0], out command))
			{
				Print("commands: " + string.Join(", ", m_commands.Keys));
				return;
			}
			try
			{
				command(parts.Length > 1 ? parts[1].Trim() : "");
			}
			catch (Exception e)
			{
				Print(parts[0] + ": " + e.Message);
			}
		}

		public void Print(string line)
		{
			lock (m_syncRoot)
				Log.WriteLine(line);
		}

		/// <summary>
		/// Opens a session for the device, truck and driver; console commands go to it from now on.
		/// </summary>
		public DeviceSession LogOn(string deviceId, string truckNumber, string driverId)
		{
			var session = new DeviceSession(Guid.NewGuid().ToString("N"), deviceId, truckNumber, driverId);
			lock (m_syncRoot)
			{
				m_sessions[session.Key] = session;
				LoggedOnDevice = session;
			}
			Print(string.Format("device {0} logged on, truck {1}, driver {2}: session {3}", deviceId, truckNumber, driverId, session.Key));
			return session;
		}

		/// <summary>
		/// Puts copies of the DCS messages in the session's outgoing queue, for its next request or poll.
		/// </summary>
		public void Queue(DeviceSession session, IEnumerable<XElement> messages)
		{
			var copies = messages.Select(m => new XElement(m)).ToList();
			lock (m_syncRoot)
				session.Outgoing.AddRange(copies);
			Print(string.Format("queued for truck {0}: {1}", session.TruckNumber,
				string.Join(", ", copies.GroupBy(Number).Select(g => g.Count() + " x " + g.Key + " " + ClassName(g.Key, false)))));
		}

		/// <summary>
		/// Takes the DCS messages a device sent in its session, printing each and handing it to the handler
		/// of its number, and gives back what its queue held (emptied).
		/// </summary>
		protected List<XElement> Exchange(string sessionKey, IEnumerable<XElement> received)
		{
			DeviceSession session;
			lock (m_syncRoot)
				m_sessions.TryGetValue(sessionKey ?? "", out session);
			var messages = received.ToList();
			if (session == null)
			{
				Print(string.Format("unknown session {0}: {1} message(s) not taken", sessionKey, messages.Count));
				throw new UnauthorizedAccessException("unknown session " + sessionKey);
			}
			foreach (var message in messages)
			{
				Print(string.Format("truck {0} -> {1}", session.TruckNumber, Describe(message)));
				Action<DeviceSession, XElement> handler;
				if (m_messageHandlers.TryGetValue(Number(message), out handler))
					handler(session, message);
			}
			lock (m_syncRoot)
			{
				var answer = session.Outgoing.ToList();
				session.Outgoing.Clear();
				return answer;
			}
		}

		/// <summary>
		/// Number, class name and the first fields (attributes, then the texts of the innermost elements).
		/// </summary>
		protected string Describe(XElement message)
		{
			var fields = message.Attributes().Where(a => !a.IsNamespaceDeclaration && !HeaderNames.Contains(a.Name.LocalName)).Select(a => a.Name.LocalName + "=" + a.Value)
				.Concat(message.Descendants().Where(e => !e.HasElements).Select(e => e.Name.LocalName + "=" + Shorten(e.Value.Trim()))).ToList();
			var number = Number(message);
			return number + " " + ClassName(number, true) + " " + string.Join(" ", fields.Take(PrintedFields)) + (fields.Count > PrintedFields ? " ..." : "");
		}

		/// <summary>
		/// A long value (a file's bytes) is printed as its start and its length.
		/// </summary>
		private static string Shorten(string value)
		{
			return value.Length <= 60 ? value : value.Substring(0, 20) + "...(" + value.Length + " characters)";
		}

		protected static int Number(XElement message)
		{
			return (int?)message.Attribute("MESSAGE_TYPE") ?? 0;
		}

		private string ClassName(int number, bool fromDevice)
		{
			string name;
			return (fromDevice ? m_queryNames : m_commandNames).TryGetValue(number, out name) || (fromDevice ? m_commandNames : m_queryNames).TryGetValue(number, out name) ? name : "(no class)";
		}

		/// <summary>
		/// The DCS messages in a document, wherever they stand.
		/// </summary>
		protected static IEnumerable<XElement> DcsMessages(XElement document)
		{
			return document.DescendantsAndSelf().Where(e => e.Name.LocalName == "DCS_MESSAGE");
		}

		#region HTTP

		private void Serve(IAsyncResult result)
		{
			var listener = (HttpListener)result.AsyncState;
			HttpListenerContext context;
			try
			{
				context = listener.EndGetContext(result);
				listener.BeginGetContext(Serve, listener);
			}
			catch (Exception)
			{
				return; // stopped
			}
			try
			{
				var path = context.Request.Url.AbsolutePath;
				var method = context.Request.QueryString["p"];
				Action<HttpListenerContext> handler;
				if ((method != null && m_routes.TryGetValue(path + "?p=" + method, out handler)) || m_routes.TryGetValue(path, out handler))
					handler(context);
				else
				{
					Print("no handler for " + context.Request.Url.PathAndQuery);
					context.Response.StatusCode = 404;
				}
			}
			catch (UnauthorizedAccessException)
			{
				context.Response.StatusCode = 401; // a session key it does not know (ended, or of another run)
			}
			catch (Exception e)
			{
				Print(context.Request.Url.PathAndQuery + ": " + e);
				context.Response.StatusCode = 500;
			}
			finally
			{
				context.Response.Close();
			}
		}

		protected static XElement ReadXml(HttpListenerContext context)
		{
			return XElement.Load(context.Request.InputStream);
		}

		protected static void WriteXml(HttpListenerContext context, XElement answer)
		{
			context.Response.ContentType = "text/xml; charset=utf-8";
			using (var writer = XmlWriter.Create(context.Response.OutputStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
				answer.Save(writer);
		}

		/// <summary>
		/// The operation element of a SOAP request: the first element in its Body.
		/// </summary>
		protected static XElement SoapOperation(XElement envelope)
		{
			return envelope.Elements().First(e => e.Name.LocalName == "Body").Elements().First();
		}

		/// <summary>
		/// The text of the operation's (or a data element's) child of that name, whatever its namespace.
		/// </summary>
		protected static string Field(XElement element, string name)
		{
			return (string)element.Elements().FirstOrDefault(e => e.Name.LocalName == name);
		}

		/// <summary>
		/// Answers a SOAP request in the document/literal wrapped form that a SOAP client proxy reads:
		/// OperationResponse holding OperationResult, in the envelope's and the operation's namespaces.
		/// </summary>
		protected static void WriteSoapResult(HttpListenerContext context, XElement envelope, XElement operation, params object[] result)
		{
			var soap = envelope.Name.Namespace;
			var ns = operation.Name.Namespace;
			var name = operation.Name.LocalName;
			WriteXml(context, new XElement(soap + "Envelope", new XElement(soap + "Body",
				new XElement(ns + (name + "Response"), new XElement(ns + (name + "Result"), result)))));
		}

		#endregion

		/// <summary>
		/// The methods of this class marked with the attribute, by the attribute's key.
		/// </summary>
		private Dictionary<TKey, THandler> Handlers<TAttribute, TKey, THandler>(Func<TAttribute, TKey> key) where TAttribute : Attribute
		{
			var table = new Dictionary<TKey, THandler>();
			foreach (var method in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				foreach (TAttribute attribute in method.GetCustomAttributes(typeof(TAttribute), false))
					table.Add(key(attribute), (THandler)(object)Delegate.CreateDelegate(typeof(THandler), this, method));
			return table;
		}
	}
}

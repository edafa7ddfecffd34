/*
 * Sends device traffic over HTTP. Authentication and the sticky-alert, feedback and log calls go
 * to the authenticate URL, message exchange goes to the request URL, and the static Transport
 * helpers do the posting itself. Adapter calls reuse the authenticate URL with its query replaced
 * by the adapter method name. Log reports are zipped, encoded as Base64 and wrapped in a small XML
 * element that carries the device id and a timestamped file name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml.Linq;
using Dalvaria.WasteOnBoard.DataAccess.DirectMOM;
using Dalvaria.WasteOnBoard.Model.Login;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.DataAccess.MomServer;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Transport
{
	[Serializable]
	class RestTransport : ITransport
	{
		/// <summary>
		/// Poll counts a caller can pick. The constructor defaults to PollCountDefault, and
		/// SendAndWait passes the current PollCount to Transport on each call, so a change affects
		/// later calls.
		/// </summary>
		public const int PollCountDefault = 10;
		public const int PollCountLogin = 30;
		public const int PollCountMomServerLogin = 120;

		private static readonly Object m_syncRoot = new Object();
		private const string LogSource = "RestTransport";
		private static readonly HashSet<string> m_pendingAcks = new HashSet<string>();

		private String m_authenticateUrl;
		private String m_requestUrl;

		public RestTransport(string authenticateUrl, string requestUrl, int pollCount = PollCountDefault)
		{
			m_authenticateUrl = authenticateUrl;
			m_requestUrl = requestUrl;
			PollCount = pollCount;
		}

		public int PollCount { get; set; }

		public IosSessionInformation AuthenticateIosDevice(IosDeviceInformation deviceInformation, DeviceInformation extraDeviceInformation)
		{
			return Transport.PostObject<IosSessionInformation>(m_authenticateUrl, deviceInformation);
		}

		public List<DcsMessage> SendAndWait(String sessionKey, IList<DcsMessage> inMessages, IList<int> expectedResponse)
		{
			return Transport.SendAndWait(m_requestUrl, sessionKey, inMessages, expectedResponse, PollCount);
		}

		/// <summary>
		/// Asked of the same REST adapter as the log-on, under the adapter method for sticky alerts.
		/// </summary>
		public Task<List<StickyNote>> ReceiveStickyNotes(string deviceId)
		{
			var url = AdapterUrl("cmom.retrievestickyalerts");
			// The URL is built once, here; the delegate that posts deviceId is handed to
			// Transport.ReceiveStickyNotes, which decides when it runs.
			return Transport.ReceiveStickyNotes(() => Transport.PostObject<StickyAlert[]>(url, deviceId));
		}

		/// <summary>
		/// The log of the window goes to the REST adapter as the zipped log file.
		/// </summary>
		public void ReportLog(String deviceId, DateTime startTime, DateTime endTime)
		{
			PostLogFile("cmom.registerlog", deviceId, new Dictionary<string, List<LogItem>> { { "log.txt", DorbenoServer.LogEntries(startTime, endTime) } });
		}

		public void ReportError(String deviceId)
		{
			PostLogFile("cmom.registererror", deviceId, new Dictionary<string, List<LogItem>> { { "errors.txt", DorbenoServer.LogEntries(null, null, LogItem.LogLevel.Error, LogItem.LogLevel.Fatal) } });
		}

		/// <summary>
		/// A rating given as value out of max, in stars.
		/// </summary>
		public void ReportAppFeedback(string deviceId, string comment, int value, int max)
		{
			// Rescales to five stars with Math.Round, which rounds halves to even: 3 of 4 gives
			// 3.75 and so 4, and 1 of 2 gives 2.5 and so 2. Max must be positive, or the quotient
			// is not finite.
			ReportAppFeedback(deviceId, comment, DorbenoServer.ToMomRating((Model.Feedback.FeedbackRating)(int)Math.Round(value * 5.0 / max)));
		}

		public void ReportAppFeedback(string deviceId, string comment, FeedbackRating rating)
		{
			Transport.PostObject<XElement>(AdapterUrl("cmom.registerfeedback"), new XElement("RegisterFeedback",
				new XElement("deviceId", deviceId), new XElement("comment", comment), new XElement("rating", rating)));
		}

		/// <summary>
		/// The errors and the log of the window, in one zipped log file.
		/// </summary>
		public void ReportErrorsAndLog(String deviceId, DateTime startTime, DateTime endTime)
		{
			PostLogFile("cmom.registerlog", deviceId, new Dictionary<string, List<LogItem>>
			{
				{ "errors.txt", DorbenoServer.LogEntries(startTime, endTime, LogItem.LogLevel.Error, LogItem.LogLevel.Fatal) },
				{ "log.txt", DorbenoServer.LogEntries(startTime, endTime) }
			});
		}

		private string AdapterUrl(string method)
		{
			// UriBuilder replaces the whole query and keeps the scheme, host and path, so a URL
			// ending in ?p=login becomes the same URL ending in ?p=cmom.registerlog.
			return new UriBuilder(new Uri(m_authenticateUrl)) { Query = "p=" + method }.Uri.ToString();
		}

		private void PostLogFile(string method, string deviceId, IDictionary<string, List<LogItem>> files)
		{
			// The name is built from the device and the local time as yyyyMMdd_HHmmss, so device
			// T12 gets Logs_T12_ followed by that stamp and .zip.
			var name = string.Format(CultureInfo.InvariantCulture, "Logs_{0}_{1:yyyyMMdd_HHmmss}.zip", deviceId, DateTime.Now);
			// Only cmom.registerlog gets a RegisterLog root and every other method gets
			// RegisterError; the zip bytes from ZipLogFiles go in as Base64 text.
			Transport.PostObject<XElement>(AdapterUrl(method), new XElement(method == "cmom.registerlog" ? "RegisterLog" : "RegisterError",
				new XElement("deviceId", deviceId), new XElement("fileName", name), new XElement("file", Convert.ToBase64String(DorbenoServer.ZipLogFiles(files)))));
		}
	}
}

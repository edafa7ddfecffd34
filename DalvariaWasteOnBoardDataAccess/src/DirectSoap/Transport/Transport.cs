using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.DataAccess.ClearMobile;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.DataAccess.BravoZaLicenseManagement;
using Dalvaria.WasteOnBoard.DataAccess.Helpers;
using PolylineEncoder.Pcl.Net;
using Dalvaria.WasteOnBoard.DataAccess.DirectMOM;
using Dalvaria.WasteOnBoard.DataAccess.MomServer;
using Dalvaria.WasteOnBoard.Model.Login;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Transport
{
    internal static class Transport
    {
        #region Properties

        /// <summary>
        /// Both endpoints are relative paths with the adapter method in the query string, so a host
        /// must be put in front of them.
        /// </summary>
        private const string RestAuthenticateUrl = "/rest/clear/adapter?p=cmom.authenticate";
        private const string RestRequestUrl = "/rest/clear/adapter?p=cmom.postqueue";

        #endregion

        /// <summary>
        /// The transport of a Conventional back office: its REST adapter, whose two endpoints follow
        /// the server URL.
        /// </summary>
        internal static ITransport CreateConventional(string serverUrl, int pollCount)
        {
            var host = serverUrl.TrimEnd('/');
            return new RestTransport(host + RestAuthenticateUrl, host + RestRequestUrl, pollCount);
        }

        /// <summary>
        /// Posts the messages as one DCS_MESSAGES document, the session key as its SESSION attribute,
        /// and returns the DCS messages of the answer; a message number no class implements is passed over.
        /// </summary>
        internal static List<DcsMessage> Post(string url, string sessionKey, IEnumerable<DcsMessage> messages)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            using (var writer = XmlWriter.Create(request.GetRequestStream()))
            {
                writer.WriteStartElement("DCS_MESSAGES");
                writer.WriteAttributeString("SESSION", sessionKey);
                foreach (var message in messages.OfType<IXmlSerializable>())
                {
                    writer.WriteStartElement("DCS_MESSAGE");
                    message.WriteXml(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            var answer = new List<DcsMessage>();
            using (var response = GetResponse(request))
            using (var reader = XmlReader.Create(response.GetResponseStream()))
            {
                reader.MoveToContent();
                foreach (var element in XElement.Load(reader).Elements("DCS_MESSAGE"))
                {
                    var message = DcsMessageTypeManager.CreateMessage((int?)element.Attribute("MESSAGE_TYPE") ?? 0) as IXmlSerializable;
                    if (message == null)
                        continue;
                    using (var elementReader = element.CreateReader())
                    {
                        elementReader.MoveToContent();
                        message.ReadXml(elementReader);
                    }
                    answer.Add((DcsMessage)message);
                }
            }
            return answer;
        }

        /// <summary>
        /// The back office refuses a session key it no longer knows (401 Unauthorized): the session
        /// has expired.
        /// </summary>
        private static WebResponse GetResponse(HttpWebRequest request)
        {
            try
            {
                return request.GetResponse();
            }
            catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new SessionExpiredException();
            }
        }

        /// <summary>
        /// Sends the messages, then asks again (with nothing to send) until an answer of one of the
        /// expected numbers came or pollCount requests went unanswered; returns everything received.
        /// With no number expected it posts once.
        /// </summary>
        internal static List<DcsMessage> SendAndWait(string url, string sessionKey, IList<DcsMessage> inMessages, IList<int> expectedResponse, int pollCount)
        {
            var received = Post(url, sessionKey, inMessages);
            for (int poll = 0; expectedResponse.Count > 0 && poll < pollCount && !received.Any(m => expectedResponse.Contains(m.MessageType)); poll++)
                received.AddRange(Post(url, sessionKey, new DcsMessage[0]));
            return received;
        }

        /// <summary>
        /// Posts the value as XML and reads the answer as XML: the REST adapter's form of a
        /// message-server call.
        /// </summary>
        internal static TAnswer PostObject<TAnswer>(string url, object value)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            using (var stream = request.GetRequestStream())
                new XmlSerializer(value.GetType()).Serialize(stream, value);
            using (var response = request.GetResponse())
                return (TAnswer)new XmlSerializer(typeof(TAnswer)).Deserialize(response.GetResponseStream());
        }

        /// <summary>
        /// The device logs on through the message server's SOAP service at that address.
        /// </summary>
        internal static MomServer.IosSessionInformation AuthenticateIosDevice(string url, MomServer.IosDeviceInformation deviceInformation)
        {
            using (var service = new MomApiService(url))
                return service.AuthenticateIosDevice(deviceInformation);
        }

        /// <summary>
        /// The message server's sticky alerts for this device, as the model's sticky notes.
        /// </summary>
        internal static Task<List<StickyNote>> ReceiveStickyNotes(string url, string deviceId)
        {
            return ReceiveStickyNotes(() =>
            {
                using (var service = new MomApiService(url))
                    return service.RetrieveStickyAlerts(deviceId);
            });
        }

        /// <summary>
        /// The error entries (all, or those of the window) go to the message server's SOAP service one
        /// by one, then the log of the window (when one is given) as its lines.
        /// </summary>
        internal static void RegisterErrorsAndLog(string url, string deviceId, DateTime? startTime, DateTime? endTime, bool errors, bool log)
        {
            using (var service = new MomApiService(url))
            {
                if (errors)
                    foreach (var error in DorbenoServer.LogEntries(startTime, endTime, LogItem.LogLevel.Error, LogItem.LogLevel.Fatal))
                        service.RegisterError(deviceId, error.UtcTime, error.Message, error.Level, error.StackTrace);
                if (log)
                    service.RegisterLog(deviceId, DorbenoServer.LogEntries(startTime, endTime)
                        .Select(entry => new LogLine { Created = entry.UtcTime, Level = entry.Level, Source = entry.Source, Message = entry.Message }).ToArray());
            }
        }

        internal static void RegisterFeedback(string url, string deviceId, string comment, FeedbackRating rating)
        {
            using (var service = new MomApiService(url))
                service.RegisterFeedback(deviceId, comment, rating);
        }

        internal static Task<List<StickyNote>> ReceiveStickyNotes(Func<StickyAlert[]> retrieve)
        {
            return Task.Run(() => (retrieve() ?? new StickyAlert[0])
                .Select(alert => new StickyNote { StatusId = alert.Id, Title = alert.Title, Priority = alert.PrioritySpecified ? (int)alert.Priority : 0 })
                .ToList());
        }
    }
}

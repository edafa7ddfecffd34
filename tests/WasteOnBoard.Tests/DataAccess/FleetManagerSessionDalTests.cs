using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Xml.Linq;
using Dalvaria.WasteOnBoard.DataAccess.WebService.Fleet;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Xunit;

namespace WasteOnBoard.Tests.DataAccess
{
	public class FleetManagerSessionDalTests
	{
		private const string Ns = "urn:dalvaria-trucktracker";

		/// <summary>
		/// The truck tracking service on 127.0.0.1, answering its three calls as SOAP.
		/// </summary>
		private static string Answer(string action, XElement call, List<string> sent)
		{
			XNamespace ns = Ns, row = Ns + ":TruckTracker";
			string body;
			switch (action)
			{
				case "Authenticate":
					body = new XElement(ns + "AuthenticateResponse", new XElement(ns + "AuthenticateResult",
						(string)call.Element(ns + "Password") == "secret" ? "K-1" : "")).ToString();
					break;
				case "GetTrucksData":
					body = new XElement(ns + "GetTrucksDataResponse", new XElement(ns + "GetTrucksDataResult",
						new XElement(ns + "GetTrucksData_TrucksDataRow", new XElement(row + "TruckNo", "T7"), new XElement(row + "DriverName", "Ann"),
							new XElement(row + "RouteNo", "R3"), new XElement(row + "GeocodeX", "4.5"), new XElement(row + "GeocodeY", "51.25")))).ToString();
					break;
				default:
					lock (sent) sent.Add((string)call.Element(ns + "TruckNum") + ":" + (string)call.Element(ns + "TextMessage"));
					body = new XElement(ns + "SendMessageToDriversResponse").ToString();
					break;
			}
			return "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + body + "</soap:Body></soap:Envelope>";
		}

		[Fact]
		public void ManagerLogsInListsTrucksAndMessagesTheirDrivers()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			var port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			var sent = new List<string>();
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Task.Run(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext ctx;
					try { ctx = listener.GetContext(); } catch (Exception) { return; }
					var action = ctx.Request.Headers["SOAPAction"].Trim('"').Substring(Ns.Length + 1);
					XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
					var call = XElement.Load(ctx.Request.InputStream).Element(soap + "Body").Elements().GetEnumerator();
					call.MoveNext();
					var bytes = System.Text.Encoding.UTF8.GetBytes(Answer(action, call.Current, sent));
					ctx.Response.ContentType = "text/xml; charset=utf-8";
					ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
					ctx.Response.Close();
				}
			});
			try
			{
				var dal = new FleetManagerSessionDal { ServerUrl = "http://127.0.0.1:" + port };
				dal.LoginInfo = new ManagerLoginInfo { CompanyId = "C1", UserName = "boss", Password = "wrong" };
				Assert.Equal("Login refused.", dal.GetManagerLoginInfo());
				dal.LoginInfo.Password = "secret";
				Assert.Null(dal.GetManagerLoginInfo());

				var trucks = new List<Truck>();
				Assert.Null(dal.GetTruckList(trucks));
				var truck = Assert.Single(trucks);
				Assert.Equal("T7", truck.TruckNo);
				Assert.Equal("Ann", truck.DriverName);
				Assert.Equal("R3", truck.RouteNo);
				Assert.True(truck.LocationIsValid);

				Assert.Null(dal.SendMessagesToDrivers(trucks, new DriverMessage(DriverMessageSource.Dispatcher, null, "T7") { Text = "Go to depot" }));
				Assert.Equal(new[] { "T7:Go to depot" }, sent);
			}
			finally
			{
				listener.Close();
			}
		}
	}
}

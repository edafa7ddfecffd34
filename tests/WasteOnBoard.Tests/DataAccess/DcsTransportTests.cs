using Dalvaria.WasteOnBoard.DataAccess.DirectSoap;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Transport;
using Xunit;

namespace WasteOnBoard.Tests.DataAccess
{
	public class DcsTransportTests
	{
		[Fact]
		public void RestTransportSendsTheSessionsMessagesAndPollsUntilTheExpectedAnswer()
		{
			int requests = 0;
			using (var office = new HttpSessionDalTests.LocalBackOffice(doc => ++requests < 2 ? "<DCS_MESSAGES/>"
				: "<DCS_MESSAGES><DCS_MESSAGE MESSAGE_TYPE=\"103\"><PLATE_NUM>AB-12</PLATE_NUM></DCS_MESSAGE></DCS_MESSAGES>"))
			{
				var transport = new RestTransport(office.Url + "authenticate", office.Url + "postqueue", 3);

				var answer = transport.SendAndWait("key-1", new DcsMessage[] { new RemarkMessage() }, new[] { 103 });

				Assert.Equal("AB-12", Assert.IsType<AcceptStartShiftMessage>(Assert.Single(answer)).PlateNum);
				Assert.Equal(2, office.Received.Count);
				Assert.Equal("key-1", (string)office.Received[0].Attribute("SESSION"));
				Assert.Single(office.Received[0].Elements("DCS_MESSAGE"));
				Assert.Empty(office.Received[1].Elements("DCS_MESSAGE"));
			}
		}
	}
}

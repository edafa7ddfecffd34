using System.IO;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using UIKit;
using WasteOnBoard.DORBENO.Container;
using WasteOnBoard.JobDetail.Transport;
using WasteOnBoard.Tests.DataAccess;
using Xunit;
using DcsSessionDal = Dalvaria.WasteOnBoard.DataAccess.DirectSoap.SessionDal;

namespace WasteOnBoard.Tests.App
{
	/// <summary>
	/// The screens of the records of the run driven through the console, against the back-office stand-in
	/// with the sample day's route REST-N.
	/// </summary>
	public class RecordsScreenTests
	{
		[Fact]
		public void AContainerExchangeRefusedIsForcedThenItsRemovalAndSetUpAreTimed()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = DcsRecordsTests.LogOn(office);
				var exchange = new ContainerExchange(session.Jobs.Single(j => j.JobNumber == "9003"));
				var output = TeamScreenTests.Drive(new UINavigationController(new ContainerExchangeDetailViewController(session) { Exchange = exchange }), session,
					"type \"Set-up container\" SK-0999\ntap Exchange\nwait 1\nscreen\ntap \"Try again\"\ntap Force\nwait 1\ntap EXCHANGE\ntap SETUP\nscreen\n");
				((DcsSessionDal)session.SessionDal).Flush();

				var screens = output.Split(new[] { "[navigation bar]" }, System.StringSplitOptions.None);
				Assert.Contains("Reject Reason: SetupContainer. Set up container is not accepted", screens[1]);
				Assert.Contains("button \"Force\"", screens[1]);
				Assert.Contains("text field \"SK-0999\" (Set-up container)", screens[2]);
				Assert.Contains("button \"EXCHANGED\" (disabled)", screens[2]);
				Assert.NotNull(exchange.EndRegistrationTime);
				Assert.Contains("-> 56 ForceContainerExchangeMessage ON_OFF=OFF CONTAINER_NO=SK-0999 REJECT_REASON=2", printed.ToString());
				Assert.Contains("-> 148 EndMiscelleneousActionsMessage", printed.ToString());
			}
		}

		[Fact]
		public void ATransportDocumentShowsItsReportAndIsActivated()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = DcsRecordsTests.LogOn(office);
				var bakery = session.Jobs.Single(j => j.CustName == "Bakery Miller");
				var output = TeamScreenTests.Drive(new UINavigationController(new TransportDocumentPresentController(bakery.Extra.EbaDocument) { Session = session, CurrentJob = bakery }), session,
					"screen\ntap Activate\nscreen\n");
				((DcsSessionDal)session.SessionDal).Flush();

				Assert.Contains("web view \"Transport document Transport document WF-301 Status: Not active Waste flow WF-301", output);
				Assert.Contains("Consignee North transfer station, Harbour Road 2, Northfield Order Bakery Miller, Mill Street 4 Northfield: Empty container", output);
				Assert.Contains("Status: Active", output);
				Assert.Contains("button \"Deactivate\"", output);
				Assert.Contains("-> 307 EbaActivateMessage DOCUMENT_ID=WF-301 ACTIVATED=1", printed.ToString());
			}
		}

		[Fact]
		public void TheRunsQuestionnaireIsAnsweredWhenTheStartOfRunCheckIsDone()
		{
			using (var office = DcsLogOnTests.StartBackOffice(new StringWriter()))
			{
				var session = DcsRecordsTests.LogOn(office);
				var done = 0;
				var checklist = new LoginChecklistController(false) { Session = session };
				checklist.Done += (s, e) => done++;
				var output = TeamScreenTests.Drive(new UINavigationController(checklist), session, "tap btnDone\nscreen\nrow 0.1\ntap Save\n");

				Assert.Contains("Is the load secured for the road?", output);
				Assert.Equal(1, done);
				var question = (Dalvaria.WasteOnBoard.Model.Questionnaire.ListQuestion)Assert.Single(Assert.Single(session.Questionnaires).Questions);
				Assert.Equal("No", question.CurrentAnswer.Value);
			}
		}

		[Fact]
		public void AGullyMarkedNotCleanedWithAReasonIsReported()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = DcsRecordsTests.LogOn(office);
				var gully = session.Jobs.Single(j => j.CustName == "Northfield Council").Gullies[0];
				var cell = UINib.FromName("GullyCleaningCell", null).Instantiate(null, null).OfType<Gully.GullyCleaningCell>().First();
				cell.Enable = true;
				cell.Gully = gully;
				cell.CardItemUpdated += (s, e) => session.ReportGully(gully);
				var reason = (UISwitch)typeof(Gully.GullyCleaningCell).GetProperty("switchReason3", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(cell);
				reason.On = true;
				reason.SendActionForControlEvents(UIControlEvent.ValueChanged);
				((DcsSessionDal)session.SessionDal).Flush();

				Assert.Equal(Dalvaria.WasteOnBoard.Model.Gully.GullyReasonType.RootGrowth, Assert.Single(gully.Reasons).Reason);
				Assert.Contains("-> 223 GullyNotCleanedMessage", printed.ToString());
				Assert.Contains("REMARK_NUMBER1=3 REMARK1=Root growth", printed.ToString());
			}
		}

		[Fact]
		public void ATipRecordsRowShowsItsDocketSiteAndNetWeightAFuelStopsItsStationAndLitres()
		{
			var site = new TipSite("Harbour Road 2, Northfield", "North transfer station");
			var tip = new Tip.TipRecordTableViewCell();
			tip.UpdateCell(new TipRecord(new TipSiteWasteTypeUom(site) { WasteTypeCode = "WF-101", WasteTypeDesc = "Residual waste", UOM = "kg" }) { DocketNum = "T-1", WeightInFloat = 12500, WeightOutFloat = 9000 });
			var fuel = new FuelStop.FuelStopRecordTableCellView();
			fuel.LayoutSubviews();
			fuel.UpdateCell(new FuelStopRecord { FuelStationName = "Harbour fuel", QtyInLitresFloat = 85.5f, ReceiptNum = "R-77" });

			var tipTexts = tip.Subviews.Last().Subviews.OfType<UILabel>().Select(l => l.Text).ToList();
			Assert.Equal(new[] { "T-1", "North transfer station", "WF-101 Residual waste (kg)", "", "3500(kg)" }, tipTexts.Take(5));
			var fuelTexts = fuel.Subviews.Last().Subviews.OfType<UILabel>().Select(l => l.Text).ToList();
			Assert.Contains("Harbour fuel", fuelTexts);
			Assert.Contains("#R-77", fuelTexts);
		}

		[Fact]
		public void ABinWithItsNumberTypedIsPutOnBoardAndListed()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = DcsRecordsTests.LogOn(office);
				var list = new BinSerialTracking.BinListViewController { Session = session };
				var output = TeamScreenTests.Drive(new UINavigationController(list), session, "tap btnBinOn\ntype txtSerialNum B-7\ntap Save\nscreen\n");
				((DcsSessionDal)session.SessionDal).Flush();

				Assert.Contains("button \"Bin on Board (1)\"", output);
				Assert.Contains("0.0 label \"B-7\"", output);
				Assert.True(session.FindBinBySerialNumber("B-7").IsOnBoard);
				Assert.Contains("-> 55 ContainerExchangeMessage ON_OFF=ON CONTAINER_NO=B-7", printed.ToString());
			}
		}

		[Fact]
		public void ABinPutOnBoardIsDeliveredOnTheSelectedJobAndListedOffBoard()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = DcsRecordsTests.LogOn(office);
				session.SelectedJob = session.Jobs.Single(j => j.CustName == "Bakery Miller");
				var list = new BinSerialTracking.BinListViewController { Session = session };
				var output = TeamScreenTests.Drive(new UINavigationController(list), session,
					"tap btnBinOn\ntype txtSerialNum B-7\ntap Save\ntap Edit\nrow 0.0\nscreen\nrow \"Container 1100 l\"\ntap Save\nscreen\n");
				((DcsSessionDal)session.SessionDal).Flush();

				Assert.Contains("button \"Bin off Board (1)\"", output);
				Assert.Contains("1.0 label \"B-7\" | button \"Edit\"", output);
				Assert.Contains("-> 55 ContainerExchangeMessage ON_OFF=OFF CONTAINER_NO=B-7", printed.ToString());
				Assert.Contains("ORDERLINE_REF=9001", printed.ToString().Split('\n').Single(l => l.Contains("ON_OFF=OFF")));
			}
		}
	}
}

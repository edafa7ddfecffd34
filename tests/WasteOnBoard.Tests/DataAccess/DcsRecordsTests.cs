using System.IO;
using System.Linq;
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using Dalvaria.WasteOnBoard.Model.Gully;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using DcsBackOffice;
using Xunit;
using DcsSessionDal = Dalvaria.WasteOnBoard.DataAccess.DirectSoap.SessionDal;

namespace WasteOnBoard.Tests.DataAccess
{
	/// <summary>
	/// The records of the run through the session and the DCS data access against the back-office stand-in
	/// with its sample day (truck 12, driver 7, route REST-N with its tip site, container, transport document
	/// and gully orders).
	/// </summary>
	public class DcsRecordsTests
	{
		internal static Session LogOn(BackOffice office)
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var session = new Session(new DcsSessionDal(ServerType.ClearAfvalris, office.Url, "D-1"));
			session.MultipleRouteFounded += (s, e) => e.SelectedRoute = e.Routes.Single(r => r.Number == "REST-N");
			session.StartLogIn(new DeviceLoginInfo { TruckNo = "12", DriverId = "7" });
			for (int i = 0; i < 200 && session.Status != SessionStatus.NotYetKnown; i++)
				Thread.Sleep(50);
			Assert.True(session.TryStartRoute(session.Routes[0]));
			return session;
		}

		static string[] Flush(Session session, StringWriter printed)
		{
			Assert.True(((DcsSessionDal)session.SessionDal).Flush());
			return printed.ToString().Split('\n');
		}

		[Fact]
		public void TipRecordsAreDisposalsWithoutAnOrderFromTheRouteOrFromAnOrder()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = LogOn(office);
				var site = Assert.Single(session.GetRouteOnlyTipSites);
				Assert.Equal("North transfer station", site.Name);
				Assert.Equal("WF-101 Residual waste (kg)", site.FullFirstOuMStr);

				Assert.Equal(RecordStatus.NotSaved, session.SaveTipRecord(new TipRecord(null) { WeightInFloat = 5 }));
				Assert.Equal(RecordStatus.Saved, session.SaveTipRecord(new TipRecord(null) { TipSiteId = site.Id, DocketNum = "T-1", WeightInFloat = 12500, WeightOutFloat = 9000 }));

				var routeDisposal = new WasteDisposalInformation(session) { WasteDisposalType = WasteDisposalType.Route, WasteDisposalLocation = site, WeighTicketNumber = "T-2" };
				routeDisposal.TipRecords.Add(new TipRecord(site.WasteTypeUoms[0]) { WeightInFloat = 4000, WeightOutFloat = 1000 });
				session.WasteDisposalModel.StartWasteDisposal(routeDisposal);
				session.WasteDisposalModel.EndWasteDisposal(routeDisposal);

				var bakery = session.Jobs.Single(j => j.CustName == "Bakery Miller");
				session.StartJob(bakery);
				var orderDisposal = new WasteDisposalInformation(session) { WasteDisposalType = WasteDisposalType.Job, WasteDisposalLocation = bakery.Extra.TipSites[0] };
				orderDisposal.TipRecords.Add(new TipRecord(null) { DocketNum = "T-3", WeightInFloat = 700 });
				session.CompleteJob(bakery, orderDisposal);
				var lines = Flush(session, printed);

				Assert.Equal(3, session.TipRecords.Count);
				Assert.Same(orderDisposal, session.WasteDisposalModel.Last);
				Assert.NotNull(routeDisposal.EndDateTime);
				Assert.Contains(lines, l => l.Contains("-> 2 StartDisposalWithoutOrderMessage") && l.Contains("ROUTE_UNIQUE_ID=5001"));
				Assert.Contains(lines, l => l.Contains("-> 4 WeighingDetailsWithoutOrderMessage") && l.Contains("WEIGH_TICKET_NUMBER=T-1 WEIGHT=3500 WASTE_FLOW_NR=WF-101"));
				Assert.Contains(lines, l => l.Contains("-> 3 EndDisposalWithoutOrderMessage"));
				Assert.Contains(lines, l => l.Contains("-> 27 StartDisposalFromRouteMessage ROUTE_UNIQUE_ID=5001"));
				Assert.Contains(lines, l => l.Contains("-> 26 WeighingDetailsForRouteMessage") && l.Contains("WEIGH_TICKET_NUMBER=T-2 WEIGHT=3000"));
				Assert.Contains(lines, l => l.Contains("-> 28 EndDisposalFromRouteMessage"));
				Assert.Contains(lines, l => l.Contains("-> 24 StartDisposalFromOrderMessage ROUTE_UNIQUE_ID=5001 ORDER_UNIQUE_ID=7001"));
				Assert.Contains(lines, l => l.Contains("-> 40 WeighingDetailsForOrderMessage") && l.Contains("WEIGH_ORDER_NUMBER=T-3 WEIGHT=700 WASTE_FLOW_NR=WF-301"));
				Assert.Contains(lines, l => l.Contains("-> 25 EndDisposalFromOrderMessage ROUTE_UNIQUE_ID=5001 ORDER_UNIQUE_ID=7001"));
			}
		}

		[Fact]
		public void AFuelStopIsARefuellingOfTheTruckAndItsDeletionARemark()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = LogOn(office);
				var stop = new FuelStopRecord { FuelStationName = "Harbour fuel", FuelStopAt = System.DateTime.Now, OdometerInt = 12400, QtyInLitresFloat = 85.4f, CostFloat = 131.6f, ReceiptNum = "R-77" };
				session.FuelStopRecords.Add(stop);
				session.FuelStopRecords.Remove(stop);
				var lines = Flush(session, printed);

				Assert.Contains(lines, l => l.Contains("-> 120 StartFuelingMessage") && l.Contains("ODOMETER=12400 ROUTE_UNIQUE_ID=5001"));
				Assert.Contains(lines, l => l.Contains("-> 121 EndRefuelingMessage") && l.Contains("COMPANY_NAME=Harbour fuel"));
				Assert.Contains(lines, l => l.Contains("-> 21 RemarkMessage") && l.Contains("REMARK_TYPE=FUELSTOP_DELETED REMARK=R-77"));
			}
		}

		[Fact]
		public void ABinDeliveredOnAJobLeavesTheTruckAndTheBackOfficeHearsOfIt()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = LogOn(office);
				var bakery = session.Jobs.Single(j => j.CustName == "Bakery Miller");
				var bin = BinItem.Create("B-100");
				session.BinManager.AddNewBin(bin);
				session.BinManager.MoveBin(bin, new BinMovement(BinMovementAction.PutOffTheTruck) { Location = BinMovementLocation.CustomerSite, JobNumber = bakery.JobNumber, Time = System.DateTime.Now });
				var lines = Flush(session, printed);

				Assert.False(session.FindBinBySerialNumber("B-100").IsOnBoard);
				Assert.Equal(new[] { "B-100" }, session.BinManager.BinsOffLoaded.Select(b => b.SerialNum));
				Assert.Contains(lines, l => l.Contains("-> 55 ContainerExchangeMessage") && l.Contains("ON_OFF=OFF CONTAINER_NO=B-100") && l.Contains("ORDERLINE_REF=9001"));
			}
		}

		[Fact]
		public void AContainerExchangeIsCheckedRefusedForcedAndItsTimesRegistered()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = LogOn(office);
				var skip = session.Jobs.Single(j => j.JobNumber == "9003");
				Assert.Equal(ContainerRegistrationType.ExchangePickupAndDelivery, skip.ContainerRegistrationType);
				var exchange = new ContainerExchange(skip) { SetUpContainer = "SK-0999" };
				Assert.Equal("SK-0431", exchange.DepositedContainer);

				session.TryValidContainerExchange(exchange);
				Assert.True(exchange.Rejected);
				Assert.Equal((int)RejectReason.SetupContainer, exchange.RejectReason);
				Assert.Equal("Reject Reason: SetupContainer.", exchange.Reason);

				session.ForceContainerExchange(exchange);
				Assert.False(exchange.Rejected);
				exchange.SetUpContainer = "sk-0520";
				session.TryValidContainerExchange(exchange);
				Assert.False(exchange.Rejected);
				Assert.True(session.RegisterContainer(skip, "SK-0431", ContainerPickupType.Pickup, AfterReject.FirstTime));
				Assert.False(session.RegisterContainer(skip, "SK-0432", ContainerPickupType.Pickup, AfterReject.FirstTime));

				exchange.StartTime = System.DateTime.Now;
				session.RegisterStartTimeForExchange(exchange);
				exchange.EndTime = System.DateTime.Now;
				session.RegisterEndTimeForExhange(exchange);
				var lines = Flush(session, printed);

				Assert.Contains(lines, l => l.Contains("-> 55 ContainerExchangeMessage") && l.Contains("ON_OFF=OFF CONTAINER_NO=SK-0999"));
				Assert.Contains(lines, l => l.Contains("-> 56 ForceContainerExchangeMessage") && l.Contains("ON_OFF=OFF CONTAINER_NO=SK-0999 REJECT_REASON=2"));
				Assert.Contains(lines, l => l.Contains("-> 147 StartMiscelleneousActionsMessage") && l.Contains("ORDER_UNIQUE_ID=7003") && l.Contains("REASON=CONTAINER EXCHANGE"));
				Assert.Contains(lines, l => l.Contains("-> 148 EndMiscelleneousActionsMessage") && l.Contains("REMARKS=SK-0431 / sk-0520"));
			}
		}

		[Fact]
		public void AGullyNotCleanedIsReportedWithItsReasons()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = LogOn(office);
				var gully = Assert.Single(session.Jobs.Single(j => j.CustName == "Northfield Council").Gullies);
				gully.IsCleaned = false;
				gully.AddReason(GullyReasonType.CarOnGully);
				gully.AddReason(GullyReasonType.Other);
				gully.CustomReason.Value = "Market stalls";
				session.ReportGully(gully);
				var lines = Flush(session, printed);

				Assert.Same(gully, session.Gully);
				Assert.Contains(lines, l => l.Contains("-> 223 GullyNotCleanedMessage") && l.Contains("ORDER_UNIQUE_ID=7004 ORDER_LINE_UNIQUE_ID=9005"));
				Assert.Contains("REMARK_NUMBER1=2 REMARK1=Car on gully", printed.ToString());
			}
		}

		[Fact]
		public void AJobsTransportDocumentIsActivatedAndItsReportFilled()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = LogOn(office);
				var bakery = session.Jobs.Single(j => j.CustName == "Bakery Miller");
				var document = bakery.Extra.EbaDocument;
				Assert.Equal("WF-301", document.DocumentNr);
				Assert.Same(session.Routes[0].EbaDocuments["WF-101"], session.GetEbaInfoByWfn("WF-101"));

				document.DeOrActivate();
				var report = new Dalvaria.WasteOnBoard.Model.EBA.EbaReportHtmlBuilder { Session = session }
					.Build("{DOCUMENT_NR}|{CONSIGNOR}|{CONSIGNEE_ADDRESS}|{ORDER_SERVICE}|{STATUS}", document);
				var lines = Flush(session, printed);

				Assert.True(document.IsActive);
				Assert.Equal("<b>WF-301</b>|Bakery Miller|Harbour Road 2, Northfield|Empty container|Active", report);
				Assert.Contains(lines, l => l.Contains("-> 307 EbaActivateMessage") && l.Contains("DOCUMENT_ID=WF-301 ACTIVATED=1 SESSIONROUTE_REF=5001 ORDERLINE_REF=9001 ORDER_REF=7001"));
			}
		}
	}
}

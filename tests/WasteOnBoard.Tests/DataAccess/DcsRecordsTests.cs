/*
 * Logs on to the REST-N route, records the three kinds of waste disposal through the session, and
 * checks the DCS messages the back office printed after a flush. A tip record on its own becomes a
 * disposal without an order. A WasteDisposalInformation of type Route, started and ended through
 * WasteDisposalModel, becomes a disposal from the route. One passed to CompleteJob becomes a
 * disposal from the job's order. The second test adds and removes a fuel stop and checks the
 * statistics event, the refuelling messages and the remark.
 */
using System.IO;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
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
		/// <summary>
		/// Internal, so other test classes can reach it. It starts the first route of the REST-N
		/// log-on.
		/// </summary>
		internal static Session LogOn(BackOffice office)
		{
			var session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown, route: "REST-N");
			Assert.True(session.TryStartRoute(session.Routes[0]));
			return session;
		}

		/// <summary>
		/// Fails the test if the flush returns false, and returns the printed log split into lines
		/// for the assertions.
		/// </summary>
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
				// The route has exactly one tip site of its own, which shows its first waste flow
				// with its unit.
				var site = Assert.Single(session.GetRouteOnlyTipSites);
				Assert.Equal("North transfer station", site.Name);
				Assert.Equal("WF-101 Residual waste (kg)", site.FullFirstOuMStr);

				// A tip record without a tip site is refused and not kept. That is why the later
				// count of tip records is 3, not 4.
				Assert.Equal(RecordStatus.NotSaved, session.SaveTipRecord(new TipRecord(null) { WeightInFloat = 5 }));
				// Its weight goes out as the net weight, 12500 - 9000 = 3500, with the site's
				// waste flow.
				Assert.Equal(RecordStatus.Saved, session.SaveTipRecord(new TipRecord(null) { TipSiteId = site.Id, DocketNum = "T-1", WeightInFloat = 12500, WeightOutFloat = 9000 }));

				var routeDisposal = new WasteDisposalInformation(session) { WasteDisposalType = WasteDisposalType.Route, WasteDisposalLocation = site, WeighTicketNumber = "T-2" };
				// Net weight is 4000 - 1000 = 3000 kg; ending the disposal sets its EndDateTime.
				routeDisposal.TipRecords.Add(new TipRecord(site.WasteTypeUoms[0]) { WeightInFloat = 4000, WeightOutFloat = 1000 });
				session.WasteDisposalModel.StartWasteDisposal(routeDisposal);
				session.WasteDisposalModel.EndWasteDisposal(routeDisposal);

				var bakery = session.Jobs.Single(j => j.CustName == "Bakery Miller");
				session.StartJob(bakery);
				// The disposal is tied to the job's own tip site. Its weighing has only a weight
				// in, which goes out as the full 700.
				var orderDisposal = new WasteDisposalInformation(session) { WasteDisposalType = WasteDisposalType.Job, WasteDisposalLocation = bakery.Extra.TipSites[0] };
				orderDisposal.TipRecords.Add(new TipRecord(null) { DocketNum = "T-3", WeightInFloat = 700 });
				// Completing the job with the disposal sends the start, weighing and end messages
				// under the job's order, with the docket number as WEIGH_ORDER_NUMBER. It also
				// makes this disposal the model's last one.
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
				// -1 marks that the event has not been raised yet.
				var fuelStops = -1;
				// Records the fuel-stop count seen when the statistics report an update. Adding
				// the stop must raise the event with the stop already counted.
				session.Statistics.Updated += (sender, e) => fuelStops = session.FuelStopRecords.Count;
				session.FuelStopRecords.Add(stop);
				Assert.Equal(1, fuelStops);
				// Deleting the stop sends a remark that carries its receipt number.
				session.FuelStopRecords.Remove(stop);
				var lines = Flush(session, printed);

				Assert.Contains(lines, l => l.Contains("-> 120 StartFuelingMessage") && l.Contains("ODOMETER=12400 ROUTE_UNIQUE_ID=5001"));
				Assert.Contains(lines, l => l.Contains("-> 121 EndRefuelingMessage") && l.Contains("COMPANY_NAME=Harbour fuel"));
				Assert.Contains(lines, l => l.Contains("-> 21 RemarkMessage") && l.Contains("REMARK_TYPE=FUELSTOP_DELETED REMARK=R-77"));
			}
		}
	}
}

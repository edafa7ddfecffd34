/*
 * Tests rules behind the run's records. Weights are stored in kilograms and shown in the preferred
 * unit. A follow-up number must be the next one on its tip site's sheets. A container exchange
 * needs valid containers and can carry a rejection. Completing a bulk exchange job moves its
 * delivered and removed bins and records each movement. The weight unit is a static setting, so
 * the test restores it to "kg" afterwards.
 */
using System;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Dalvaria.WasteOnBoard.Model.Bulk;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using WasteOnBoard.Tip;
using Xunit;

namespace WasteOnBoard.Tests.Model
{
	/// <summary>
	/// The rules the records of the run rest on.
	/// </summary>
	public class RecordsRulesTests
	{
		[Fact]
		public void WeightsAreKeptInKilogramsAndShownInThePreferredUnit()
		{
			try
			{
				WeightConvert.PreferedWeightUnits = "t";
				// With tonnes preferred, 12.5 entered is saved as 12500 kg.
				Assert.Equal(12500m, WeightConvert.ToSaveWeight(12.5m));
				// 3500 kg is shown as 3.5 in tonnes. The expected text is formatted the same way,
				// so the decimal separator follows the current culture.
				Assert.Equal((3.5).ToString("0.##"), WeightConvert.GetWeightValue(3500));
			}
			finally
			{
				// Restored in finally, because the static unit would otherwise leak into other
				// tests.
				WeightConvert.PreferedWeightUnits = "kg";
			}
			Assert.Equal("800", WeightConvert.GetWeightValue(800));
		}

		[Fact]
		public void AFollowUpNumberIsTheNextOfItsTipSitesSheets()
		{
			var north = new TipSite("Harbour Road 2", "North");
			var south = new TipSite("Canal Road 40", "South");
			var records = new[]
			{
				new TipRecord(new TipSiteWasteTypeUom(north)) { FolluwUpNumber = "4" },
				new TipRecord(new TipSiteWasteTypeUom(north)) { FolluwUpNumber = "5" },
				new TipRecord(new TipSiteWasteTypeUom(south)) { FolluwUpNumber = "9" },
			};

			int previous;
			Assert.True(new FollowUpValidation("6", "North", records, out previous).IsValidFollowUp);
			// North's sheets run to 5, so only 6 is accepted. The out value reports the highest
			// previous number, 5.
			Assert.False(new FollowUpValidation("7", "North", records, out previous).IsValidFollowUp);
			Assert.Equal(5, previous);
			// A number that does not parse is refused.
			Assert.False(new FollowUpValidation("x", "South", records, out previous).IsValidFollowUp);
			// A tip site with no sheets yet accepts any number.
			Assert.True(new FollowUpValidation("1", "East", records, out previous).IsValidFollowUp);
		}

		[Fact]
		public void AnExchangeNeedsTwoContainersAndARegistrationTwoDifferentOnes()
		{
			var exchange = new ContainerExchange(new Job { ContainerNumber = "SK-1" });
			// The job's container number becomes the deposited container, so only the set-up
			// container is missing.
			Assert.Equal("Set-up container is missing", exchange.IsValid(false)[0]);
			exchange.SetUpContainer = "SK-1";
			Assert.Empty(exchange.IsValid(false));
			// The registration check, IsValid(true), adds the rule that the two containers must
			// differ.
			Assert.Equal("Deposited and set-up container are the same", Assert.Single(exchange.IsValid(true)).Value);

			exchange.RejectReason = (int)RejectReason.DepositedContainer;
			Assert.True(exchange.Rejected);
			// Setting an integer RejectReason marks the exchange rejected and builds the Reason
			// text from the enum name.
			Assert.Equal("Reject Reason: DepositedContainer.", exchange.Reason);
			exchange.RejectReason = null;
			Assert.False(exchange.Rejected);
			Assert.Equal("SK-1", exchange.DepositedContainer);
		}

		[Fact]
		public void ABulkJobDoneMovesItsDeliveredAndRemovedBins()
		{
			var dal = FakeSessionDal.Create();
			// DeliveryRemoval mode is what makes completing a bulk job move its bins.
			var session = new Session(dal) { BulkBinTrackingMode = BulkBinTrackingMode.DeliveryRemoval };
			var job = new BulkJob { JobNumber = "B1", BulkServiceTypes = BulkServiceTypes.Exchange, BinRemovalItem = new BinDeliveryRemovalItem { LocationId = "C-9" }, Extra = new WasteOnBoard.Tests.App.JobExtra() };
			session.Jobs.AddRange(new[] { job });
			var delivered = BinItem.Create("D-1");
			delivered.Type = BulkServiceTypes.Delivery;
			delivered.DestinationLocation = new BinDeliveryRemovalItem { Location = BinMovementLocation.CustomerSite, LocationId = "C-9" };
			session.BinManager.AddBinDelivery(job, delivered);
			var removed = BinItem.Create("R-1");
			job.BinRemovedFromCustomer.Add(removed);

			session.StartJob(job);
			session.CompleteJob(job);

			// The delivered bin is left at its destination, C-9, and is off the truck.
			Assert.False(delivered.IsOnBoard);
			Assert.Equal("C-9", delivered.LastMovement.LocationId);
			Assert.True(removed.IsOnBoard);
			Assert.Equal(BinMovementLocation.CustomerSite, removed.LastMovement.Location);
			Assert.Equal("B1", removed.LastMovement.JobNumber);
			Assert.Equal(new[] { "R-1" }, session.BinManager.BinsOnBoard.Select(b => b.SerialNum));
			// Each of the two moved bins writes one tracking record through the DAL.
			Assert.Equal(2, FakeSessionDal.Calls(dal).Count(c => c.MethodName == "AddBinTrackingRecord"));
		}
	}
}

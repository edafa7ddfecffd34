using System;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using WasteOnBoard.WasteDisposalDetail;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class WasteDisposalCardTests
	{
		[Fact]
		public void TheJobCardRefusesNoInformationAndTheListShowsUnfinishedJobsStatus()
		{
			var card = new JobCell();
			Assert.Throws<ArgumentNullException>(() => card.Information = null);

			var information = new WasteDisposalInformation { WasteDisposalType = WasteDisposalType.External };
			card.Information = information;
			Assert.Equal(WasteDisposalType.External, information.WasteDisposalType);
			Assert.Equal(" (NotStarted)", information.GetJobStatus(new Job()));
		}
	}
}

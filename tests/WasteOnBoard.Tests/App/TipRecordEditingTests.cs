using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.Tests.Model;
using WasteOnBoard.Tip;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class TipRecordEditingTests
	{
		[Fact]
		public void ANewTipRecordIsEditedOnTheAppsSessionAndItsPortionNumberFollowsTheSitesLast()
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var session = new Session(FakeSessionDal.Create());
			new AppDelegateCommon().Session = session;
			var site = new TipSite("1 Quarry Rd", "North Tip") { Id = 4 };

			var editor = new TipRecordEditorViewController2();
			editor.StartEditing(null);
			Assert.True(editor.IsContentEditing);
			var record = session.CurrentTipRecord;
			Assert.NotNull(record);

			Assert.Equal(RecordStatus.NotSaved, session.SaveTipRecord(record));
			record.TipSiteId = site.Id;
			record.WasteTypeUom = new TipSiteWasteTypeUom(site) { UOM = "t" };
			record.FolluwUpNumber = "7";
			Assert.Equal(RecordStatus.Saved, session.SaveTipRecord(record));

			int previous;
			Assert.True(new FollowUpValidation("8", "North Tip", session.TipRecords, out previous).IsValidFollowUp);
			Assert.False(new FollowUpValidation("9", "North Tip", session.TipRecords, out previous).IsValidFollowUp);
			Assert.Equal(7, previous);
		}
	}
}

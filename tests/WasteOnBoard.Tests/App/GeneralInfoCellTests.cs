using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using Foundation;
using UIKit;
using WasteOnBoard.JobDetail;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class GeneralInfoCellTests
	{
		[Fact]
		public void TheCellShowsTheJobAndListsItInItsInfoTable()
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var session = new Session(FakeSessionDal.Create());
			var job = new Job { RouteId = 1, JobNumber = "J-17", DocketNumber = "D-4", CustAddress1 = "1 High St",
				CallInContact = "Ann", CallInPhone2 = "0400 111", InfoLine1 = "Gate code 12", Directions = "North",
				WasteType = "Green", ServiceDescription = "Empty 240l" };
			session.Jobs.AddRange(new[] { job });
			new AppDelegateCommon().Session = session;

			// The outlets a nib would set.
			var cell = new GeneralInfoCell(IntPtr.Zero);
			var outlets = typeof(GeneralInfoCell).GetProperties(BindingFlags.Instance | BindingFlags.NonPublic)
				.Where(p => p.GetCustomAttribute<OutletAttribute>() != null).ToDictionary(p => p.Name);
			foreach (var outlet in outlets.Values)
				outlet.SetValue(cell, Activator.CreateInstance(outlet.PropertyType));
			string Text(string name) => ((UILabel)outlets[name].GetValue(cell)).Text;

			cell.Job = job;

			Assert.Equal("Ann", Text("labContactName"));
			Assert.Equal("0400 111", Text("labContactPhone2"));
			Assert.Equal("J-17", Text("labJobNum"));
			Assert.Equal("1 High St", Text("labAddrLine1"));
			Assert.Equal("Gate code 12", Text("labInfoLine1"));
			Assert.Equal("North", Text("labDirection"));
			Assert.Equal("Green", Text("labWasteType"));
			Assert.Equal("Empty 240l", Text("labServiceDesc"));
			Assert.True(((UIButton)outlets["btnSendSms"].GetValue(cell)).Hidden);

			var table = (UITableView)outlets["tvInfoLines"].GetValue(cell);
			Assert.False(table.Hidden);
			Assert.Equal(11, (int)table.Source.RowsInSection(table, 0));
			var docket = table.Source.GetCell(table, NSIndexPath.FromRowSection(3, 0));
			Assert.Equal("Docket", docket.TextLabel.Text);
			Assert.Equal("D-4", docket.DetailTextLabel.Text);
			Assert.Equal("Green", table.Source.GetCell(table, NSIndexPath.FromRowSection(9, 0)).DetailTextLabel.Text);
		}
	}
}

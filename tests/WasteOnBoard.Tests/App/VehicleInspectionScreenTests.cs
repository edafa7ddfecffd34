using System.IO;
using UIKit;
using WasteOnBoard.Tests.DataAccess;
using Xunit;
using DcsSessionDal = Dalvaria.WasteOnBoard.DataAccess.DirectSoap.SessionDal;

namespace WasteOnBoard.Tests.App
{
	public class VehicleInspectionScreenTests
	{
		/// <summary>
		/// The start-of-run checklist's vehicle inspection driven through the console: a check found broken and
		/// the damage seen are reported; the defect goes to the back-office stand-in as a VIR message and stays
		/// with the vehicle, described with its damage; the older home's "More" lists it by name.
		/// </summary>
		[Fact]
		public void ADefectWithItsDamageIsReportedAtTheStartOfRunCheck()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == Dalvaria.WasteOnBoard.Model.SessionStatus.NotYetKnown);
				var checklist = new LoginChecklistController(false) { Session = session, CheckItemGroups = session.StartRunChecklist };
				var output = TeamScreenTests.Drive(new UINavigationController(checklist), session,
					"tap \"Vehicle inspection\"\nsegment Lighting 1\ntype \"Please verify your Vehicle\" Cracked rear light\ntap _btnSubmit\nscreen\n");
				((DcsSessionDal)session.SessionDal).Flush();

				Assert.Contains("[screen] " + typeof(LoginChecklistController).FullName, output);
				Assert.True(session.VirCompleted);
				var defect = Assert.Single(session.VehicleDefects.DefectItems);
				Assert.Equal("Lighting: Problem - Vehicle: Cracked rear light", defect.Code.Description);
				Assert.Contains("truck 12 -> 1 VIRMessage TYPE=6 PROBLEM=2", printed.ToString());
				Assert.NotNull(session.VehicleDefectsFrom);
				var more = TeamScreenTests.Drive(new UINavigationController(new DORBENO.Home.VisibleInspectionController(session, 0)), session, "screen\n");
				Assert.Contains("label \"Lighting: Problem\"", more);
				Assert.Contains("label \"Vehicle: Cracked rear light\"", more);
			}
		}
	}
}

/*
 * Drives the job's add-on cards and screens through the console, then checks the job's model and
 * the messages the back office printed. LogOnAndStart gives a console test a logged-on session
 * with its first route and the Southbridge School job started. BackOfficeRun ties that office to
 * the writer its messages go to. The session's DCS data access is flushed before printed messages
 * are read. The configuration flags one test turns on are shared, so it turns them off again in a
 * finally block.
 */
using System;
using System.IO;
using System.Linq;
using Dalvaria.WasteOnBoard.DataAccess;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.MiscCharge;
using Foundation;
using UIKit;
using WasteOnBoard.JobDetail;
using WasteOnBoard.JobDetail.Attachment;
using WasteOnBoard.Tests.DataAccess;
using Xunit;
using DcsSessionDal = Dalvaria.WasteOnBoard.DataAccess.DirectSoap.SessionDal;

namespace WasteOnBoard.Tests.App
{
	/// <summary>
	/// What a driver adds on a job and does from it, on the screens driven through the console, with the
	/// DCS data access and the back-office stand-in (truck 12, driver 7, route PAPER-S).
	/// </summary>
	public class JobItemsScreenTests
	{
		/// <summary>
		/// The route start is asserted so that a refused start fails here. The attachment folder
		/// gets a new GUID name on each call, so the pictures of two tests never share a directory.
		/// The job is selected before it is started.
		/// </summary>
		static Session LogOnAndStart(BackOfficeRun office, out Job job)
		{
			var session = DcsLogOnTests.LogOn(office.Office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);
			Assert.True(session.TryStartRoute(session.Routes[0]));
			session.AttachmentDataPath = Path.Combine(Path.GetTempPath(), "wob-items-" + Guid.NewGuid().ToString("N"));
			job = session.Jobs.Single(j => j.CustName == "Southbridge School");
			session.SelectedJob = job;
			session.StartJob(job);
			return session;
		}

		/// <summary>
		/// Owns the back office for one test. Its constructor starts the office with Printed as the
		/// sink for what it receives, and Dispose stops it, so a using block ends it even when an
		/// assertion fails.
		/// </summary>
		sealed class BackOfficeRun : IDisposable
		{
			public readonly StringWriter Printed = new StringWriter();
			public readonly DcsBackOffice.BackOffice Office;
			public BackOfficeRun() { Office = DcsLogOnTests.StartBackOffice(Printed); }
			public void Dispose() => Office.Stop();
		}

		[Fact]
		public void APictureAPaymentAndExtraWasteOnAJobAreKeptAndReported()
		{
			using (var office = new BackOfficeRun())
			{
				Job job;
				var session = LogOnAndStart(office, out job);
				var photo = Path.GetTempFileName();
				File.WriteAllBytes(photo, new byte[] { 0xFF, 0xD8, 1, 2, 3 });

				// the job's picture card, its extra waste and payment cards
				var host = new UIViewController();
				var pictures = new PictureViewController { Parent = host, Session = session, Job = job };
				var extraWaste = (WasteOnBoard.JobDetail.Cards.ExtraWasteCell)WasteOnBoard.JobDetail.Cards.ExtraWasteCell.Nib.Instantiate(null, null)[0];
				extraWaste.Job = job;
				var payment = (PaymentDetailsCell)PaymentDetailsCell.Nib.Instantiate(null, null)[0];
				payment.Session = session;
				payment.Job = job;
				host.View.AddSubview(pictures.View);
				host.View.AddSubview(extraWaste);
				host.View.AddSubview(payment);
				// One run of commands goes through all three cards: the picture is described as
				// Bin front, the extra waste slider is set to 2.6, and the payment is a cheque of
				// 20 with number 555.
				var output = TeamScreenTests.Drive(host, session, "tap btnAdd\nphoto " + photo + "\ntype \"Description of the photo\" Bin front\ntap OK\n"
					+ "slider sliderWaste 2.6\ntap Edit\ntype \"Amount paid\" 20\nsegment payMethod 1\ntype \"Cheque number\" 555\ntap btnNext\n");
				Assert.DoesNotContain("no ", output);

				// The flush is asserted true before Printed is read, so the messages queued by the
				// cards are in it.
				Assert.True(((DcsSessionDal)session.SessionDal).Flush());
				// The picture's FileName is the description typed, and its LocalFilename must name
				// a file that exists.
				var picture = Assert.Single(job.Pictures);
				Assert.Equal("Bin front", picture.FileName);
				Assert.True(File.Exists(picture.LocalFilename));
				Assert.Equal(20, job.PayAmountOnSite);
				Assert.Equal(Job.PaymentMethod.Cheque, job.PayMethodOnSite);
				Assert.Equal("555", job.PayRefOnSite);
				var printed = office.Printed.ToString();
				Assert.Contains("-> 300 RawFileMessage ROUTE_UNIQUE_ID=5002 ORDER_UNIQUE_ID=7101", printed);
				Assert.Contains("FILE_NAME=Bin front TYPE=1 DATA=/9gBAgM=", printed);
				Assert.Contains("-> 17 ExtraWasteMessage ROUTE_UNIQUE_ID=5002 ORDER_UNIQUE_ID=7101", printed);
				// The slider's 2.6 is reported as the whole number 3.
				Assert.Contains("EXTRA_WASTE=3", printed);
			}
		}

		/// <summary>
		/// On the job detail of a job in progress (the configuration showing the signature and misc charges and
		/// allowing instructions), the signature card's Sign, the log's, misc charges' and instructions' add
		/// buttons open their screens; what is saved there shows on the job and goes to the back office; an
		/// instruction's row opens that instruction, whose screen deletes it.
		/// </summary>
		[Fact]
		public void TheJobDetailTakesASignatureANoteAMiscChargeAndAnInstructionAndSendsThem()
		{
			var configs = ConfigManager.Instance.Configs;
			// These flags live on the ConfigManager singleton that every test reads, so the
			// finally block sets them back to false whatever happens.
			configs.ShowCustomerSignature = configs.ShowMiscCharges = configs.AllowInstructions = true;
			try
			{
				using (var office = new BackOfficeRun())
				{
					Job job;
					var session = LogOnAndStart(office, out job);
					var detail = new JobDetailController { Session = session, Job = job };
					var navigation = new UINavigationController(detail);
					var photo = Path.GetTempFileName();
					File.WriteAllBytes(photo, new byte[] { 0xFF, 0xD8, 1 });

					// The signature is one stroke through three points. After each instruction is
					// saved, the run waits three seconds. The last dump of this run is taken on
					// the Dog instruction's own screen, opened from its row.
					var output = TeamScreenTests.Drive(navigation, session,
						"tap Sign\ndraw signature 10,10 60,40 120,15\ntype txtPrintName Ann Miller\ntap btnSave\n"
						+ "tap btnAddAttachment\nrow Note\ntap Save\ntype \"Note text\" Gate was locked\ntap OK\n"
						+ "tap btnAddAttachment\nrow Picture\nphoto " + photo + "\n"
						+ "tap btnAddMiscCharge\ntype Description Extra lift\ntype \"Unit price\" 12.5\ntype Quantity 2\ntap Save\n"
						+ "tap btnAddInstruction\ntype Title Gate\ntype tvInput Code 1234 at the side gate\ntap saveBarButtonItem\nwait 3\n"
						+ "tap btnAddInstruction\ntype Title Dog\ntype tvInput Beware of the dog\ntap saveBarButtonItem\nwait 3\nscreen\n"
						+ "tap \"Dog: Beware of the dog\"\nscreen\n");
					// back on the job, a new instruction deleted before it is saved, then the first instruction's own row, deleted from its screen
					navigation.PopViewController(false);
					output += TeamScreenTests.Drive(navigation, session, "tap btnAddInstruction\ntap deleteImageBarButtonItem\ntap Yes\n"
						+ "tap \"Gate: Code 1234 at the side gate\"\ntap deleteImageBarButtonItem\ntap Yes\nwait 3\n");

					Assert.DoesNotContain("no ", output);
					// Only the text after the last dump of the job detail is checked, so these
					// labels must hold in its final state, after both deletions.
					var screen = output.Substring(output.LastIndexOf("[screen] WasteOnBoard.JobDetail.JobDetailController"));
					Assert.Contains("label \"Signed\"", screen);
					// Extra lift at 12.5 × 2 shows its total of 25.00.
					Assert.Contains("label \"Extra lift 25.00\"", screen);
					Assert.Contains("label \"Gate: Code 1234 at the side gate\"", screen);
					Assert.Contains(" Gate was locked\"", screen);
					// The last Details bar belongs to the Dog instruction's screen from the first
					// run, with its text and its delete button.
					var instruction = output.Substring(output.LastIndexOf("[navigation bar] \"Details\""));
					Assert.Contains("tvInput: text view \"Beware of the dog\"", instruction);
					Assert.Contains("deleteImageBarButtonItem: bar button", instruction);
					Assert.True(((DcsSessionDal)session.SessionDal).Flush());
					// The three points drawn make a single line of three points.
					Assert.Equal(3, job.Signature.Lines.Single().Count);
					// Only Dog is left: Gate was deleted from its own screen, and the instruction
					// opened in the second run was deleted before it was saved.
					Assert.Equal("Dog", Assert.Single(job.Instructions).Section);
					var printed = office.Printed.ToString();
					Assert.Contains("-> 116 SignatureMessage ROUTE_UNIQUE_ID=5002 ORDER_UNIQUE_ID=7101", printed);
					Assert.Contains("SIGNATURE_NAME=Ann Miller REMARKS=0.01", printed);
					Assert.Contains("REMARK_TYPE=NOTE REMARK=Gate was locked", printed);
					Assert.Contains("REMARK_TYPE=MISC_CHARGE REMARK=Extra lift 25.00", printed);
					Assert.Contains("-> 411 SendInstructionMessage ROUTE_UNIQUE_ID=5002 ORDER_UNIQUE_ID=7101 ORDER_LINE_UNIQUE_ID=9101 INSTRUCTION_UNIQUE_ID=-1 TITLE=Gate INSTRUCTION_DETAIL=Code 1234 at the side gate", printed);
					Assert.Contains("REMARK_TYPE=INSTRUCTION_DELETED REMARK=Gate: Code 1234 at the side gate", printed);
					Assert.Contains("FILE_NAME=attachment-", printed);
				}
			}
			finally
			{
				configs.ShowCustomerSignature = configs.ShowMiscCharges = configs.AllowInstructions = false;
			}
		}

		[Fact]
		public void ThePaymentPageTotalsThePriceWithTheMiscChargesLessWhatWasPaid()
		{
			var job = new Job("J1", "Smith");
			job.AddMiscCharge(new MiscChargeItem { Description = "Extra lift", UnitPrice = 12.5f, Quantity = 2 });
			job.AddMiscCharge(new MiscChargeItem { Description = "Late fee", UnitPrice = 5f, Quantity = 1 });
			// PayTotalPrice and PayAmountHasPaid are set through reflection; the on-site amount is
			// set directly.
			typeof(Job).GetProperty("PayTotalPrice").SetValue(job, 100.0);
			typeof(Job).GetProperty("PayAmountHasPaid").SetValue(job, 40.0);
			job.PayAmountOnSite = 20.5;

			// Total is the price plus each charge's unit price times quantity: 100 + 12.5 × 2 + 5
			// × 1 = 130. Due subtracts both what had been paid and what was paid on site: 130 − 40
			// − 20.5 = 69.5. Both are compared to two decimals.
			Assert.Equal(130.0, HtmlPaymentDetailBuilder.TotalOf(job), 2);
			Assert.Equal(69.5, HtmlPaymentDetailBuilder.DueOf(job), 2);
			var page = new HtmlPaymentDetailBuilder().Build(job);
			// The page prints each charge with its line total and prints the sums with two
			// decimals.
			Assert.Contains("<td>Extra lift</td><td>25.00</td>", page);
			Assert.Contains("<td>Total</td><td>130.00</td>", page);
			Assert.Contains("<td>Due</td><td>69.50</td>", page);
		}
	}
}

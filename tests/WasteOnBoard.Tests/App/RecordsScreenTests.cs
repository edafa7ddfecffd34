/*
 * Drives the records screens of a run through the console, from the job detail's cards to the bin
 * and tip/fuel lists. It then checks what the screens showed, the session's model and the messages
 * the back office printed. Most tests log on through DcsRecordsTests.LogOn, pick a job by its
 * number or customer, wrap the screen in a navigation controller and pass commands to
 * TeamScreenTests.Drive, which returns the console's text; most flush the DCS session data access
 * before reading printed messages. NewGullyCard and GullyCard let a shown gully card's height be
 * compared with a fresh one from its nib. DriveTipList and NewTipEditor open the tip editor either
 * through the list or straight from the storyboard.
 */
using System.IO;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;
using UIKit;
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
		/// <summary>
		/// Exchanging job 9003's container for SK-0999 is refused at first. Try again and Force
		/// push it through, and EXCHANGE then SETUP time the removal and the set-up, which gives
		/// the exchange an end registration time.
		/// </summary>
		[Fact]
		public void AContainerExchangeRefusedIsForcedThenItsRemovalAndSetUpAreTimed()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = DcsRecordsTests.LogOn(office);
				var job = session.Jobs.Single(j => j.JobNumber == "9003");
				var output = TeamScreenTests.Drive(new UINavigationController(new JobDetail.JobDetailController { Session = session, Job = job }), session,
					"tap Start\ntap _exchangeSection\ntype \"Set-up container\" SK-0999\ntap Exchange\nwait 1\nscreen\ntap \"Try again\"\ntap Force\nwait 1\ntap EXCHANGE\ntap SETUP\nscreen\n");
				// Exactly one exchange is recorded for the job, even though it was tried and then
				// forced.
				var exchange = Assert.Single(job.ContainerExchanges);
				((DcsSessionDal)session.SessionDal).Flush();

				// Splitting on the exchange screen's dump header leaves the text before the first
				// dump at index 0. So screens[1] is the dump after the refused exchange, and
				// screens[2] is the one after the timing buttons.
				var screens = output.Split(new[] { "[screen] WasteOnBoard.DORBENO.Container.ContainerExchangeDetailViewController" }, System.StringSplitOptions.None);
				Assert.Contains("Reject Reason: SetupContainer. Set up container is not accepted", screens[1]);
				Assert.Contains("button \"Force\"", screens[1]);
				Assert.Contains("text field \"SK-0999\" (Set-up container)", screens[2]);
				// Once the set-up is timed, the exchange button reads EXCHANGED and is disabled.
				Assert.Contains("button \"EXCHANGED\" (disabled)", screens[2]);
				Assert.NotNull(exchange.EndRegistrationTime);
				// The forced exchange carries the refusal's reject reason along with the container
				// number typed.
				Assert.Contains("-> 56 ForceContainerExchangeMessage ON_OFF=OFF CONTAINER_NO=SK-0999 REJECT_REASON=2", printed.ToString());
				var lines = printed.ToString().Split('\n');
				// The timed exchange is framed by a start and an end misc action on order 7003,
				// and the end's remarks name both containers.
				Assert.Contains(lines, l => l.Contains("-> 147 StartMiscelleneousActionsMessage") && l.Contains("ORDER_UNIQUE_ID=7003") && l.Contains("REASON=CONTAINER EXCHANGE"));
				Assert.Contains(lines, l => l.Contains("-> 148 EndMiscelleneousActionsMessage") && l.Contains("REMARKS=SK-0431 / SK-0999"));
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

				// The web view renders the document's report: before activation it shows Not
				// active and names the consignee site and the order's address and service.
				Assert.Contains("web view \"Transport document Transport document WF-301 Status: Not active Waste flow WF-301", output);
				Assert.Contains("Consignee North transfer station, Harbour Road 2, Northfield Order Bakery Miller, Mill Street 4 Northfield: Empty container", output);
				Assert.Contains("Status: Active", output);
				Assert.Contains("button \"Deactivate\"", output);
				// Activation sends the document id with ACTIVATED=1, together with the bakery
				// job's route, order line and order.
				Assert.Contains("-> 307 EbaActivateMessage DOCUMENT_ID=WF-301 ACTIVATED=1 SESSIONROUTE_REF=5001 ORDERLINE_REF=9001 ORDER_REF=7001", printed.ToString());
			}
		}

		[Fact]
		public void TheRunsQuestionnaireIsAnsweredWhenTheStartOfRunCheckIsDone()
		{
			using (var office = DcsLogOnTests.StartBackOffice(new StringWriter()))
			{
				var session = DcsRecordsTests.LogOn(office);
				var done = 0;
				// The Done handler counts its calls; across the whole run of commands it must fire
				// exactly once.
				var checklist = new LoginChecklistController(false) { Session = session };
				checklist.Done += (s, e) => done++;
				// btnDone leads to the run's questionnaire; row 0.1, the second row of the first
				// section, answers No, and Save keeps the answer.
				var output = TeamScreenTests.Drive(new UINavigationController(checklist), session, "tap btnDone\nscreen\nrow 0.1\ntap Save\n");

				Assert.Contains("Is the load secured for the road?", output);
				Assert.Equal(1, done);
				// The session then holds one questionnaire with a single question, which is a list
				// question.
				var question = (Dalvaria.WasteOnBoard.Model.Questionnaire.ListQuestion)Assert.Single(Assert.Single(session.Questionnaires).Questions);
				Assert.Equal("No", question.CurrentAnswer.Value);
			}
		}

		[Fact]
		public void AFreeAnswerTypedAgainReplacesTheTextUpTo255Characters()
		{
			var question = new Dalvaria.WasteOnBoard.Model.Questionnaire.ListQuestion { Question = "Remarks", Questionnaire = new Dalvaria.WasteOnBoard.Model.Questionnaire.Questionnaire { AllowCustomValue = true } };
			// The screen is driven with no session. The second text replaces the first, and the
			// 256-character text is not taken, so Gate closed remains; 256 is one over the 255 the
			// test's name gives as the limit.
			var output = TeamScreenTests.Drive(new UINavigationController(new DORBENO.Questionnaire.ListQuestionViewController(question)), null,
				"type txtCustom Gate open\ntype txtCustom Gate closed\ntype txtCustom " + new string('x', 256) + "\nscreen\n");

			Assert.Contains("txtCustom: text field \"Gate closed\"", output);
		}

		[Fact]
		public void AGullyMarkedNotCleanedWithAReasonIsReported()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = DcsRecordsTests.LogOn(office);
				var job = session.Jobs.Single(j => j.CustName == "Northfield Council");
				var gully = job.Gullies[0];
				// Reason 3 is switched on first, then 1, 4, 5 and 6, making five reasons; after
				// that, switch 7 is not enabled.
				var output = TeamScreenTests.Drive(new UINavigationController(new JobDetail.JobDetailController { Session = session, Job = job }), session,
					"tap Start\nswitch switchReason3 on\nscreen\nswitch switchReason1 on\nswitch switchReason4 on\nswitch switchReason5 on\nswitch switchReason6 on\nswitch switchReason7 on\n");
				((DcsSessionDal)session.SessionDal).Flush();

				Assert.Contains("switchReason3: switch on", output);
				// Reason 3 was switched on first, so it is the list's first entry.
				Assert.Equal(Dalvaria.WasteOnBoard.Model.Gully.GullyReasonType.RootGrowth, gully.Reasons[0].Reason);
				Assert.Equal(5, gully.Reasons.Count);
				Assert.Contains("switch: \"switchReason7\" is not enabled", output);
				Assert.Contains(printed.ToString().Split('\n'), l => l.Contains("-> 223 GullyNotCleanedMessage") && l.Contains("ORDER_UNIQUE_ID=7004 ORDER_LINE_UNIQUE_ID=9005"));
				Assert.Contains("REMARK_NUMBER1=3 REMARK1=Root growth", printed.ToString());
			}
		}

		[Fact]
		public void AGullysOnlyReasonSwitchedOffAgainIsReportedWithNoWarning()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = DcsRecordsTests.LogOn(office);
				var job = session.Jobs.Single(j => j.CustName == "Northfield Council");
				// Switching the only reason off again leaves the gully with none and brings no
				// warning about the five-reason limit. Each of the two switches sends its own
				// GullyNotCleanedMessage, so two are counted.
				var output = TeamScreenTests.Drive(new UINavigationController(new JobDetail.JobDetailController { Session = session, Job = job }), session,
					"tap Start\nswitch switchReason3 on\nswitch switchReason3 off\nscreen\n");
				((DcsSessionDal)session.SessionDal).Flush();

				Assert.DoesNotContain("At most 5 reasons", output);
				Assert.Empty(job.Gullies[0].Reasons);
				Assert.Equal(2, printed.ToString().Split('\n').Count(l => l.Contains("-> 223 GullyNotCleanedMessage")));
			}
		}

		[Fact]
		public void AGullyCardMarkedAsACarGullyAndCommittedKeepsItsHeight()
		{
			using (var office = DcsLogOnTests.StartBackOffice(new StringWriter()))
			{
				var session = DcsRecordsTests.LogOn(office);
				var job = session.Jobs.Single(j => j.CustName == "Northfield Council");
				// A reason is added in the model before the screen opens. With the car gully
				// switch on and Commit tapped twice, the reason switches stay shown and the card
				// keeps the nib's height.
				job.Gullies[0].AddReason(Dalvaria.WasteOnBoard.Model.Gully.GullyReasonType.RootGrowth);
				var controller = new JobDetail.JobDetailController { Session = session, Job = job };
				var output = TeamScreenTests.Drive(new UINavigationController(controller), session,
					"tap Start\nswitch switchCarGully on\ntap Commit\ntap Commit\nscreen\n");

				Assert.Contains("switchCarGully: switch on", output);
				Assert.Contains("switchReason3: switch on", output);
				// The fresh card from the nib gives the height a card has before any commit.
				Assert.Equal(NewGullyCard().ContentView.Frame.Height, GullyCard(controller.View).ContentView.Frame.Height);
			}
		}

		[Fact]
		public void AGullyCardCommittedTwiceHidesItsReasonsAndShrinksOnce()
		{
			using (var office = DcsLogOnTests.StartBackOffice(new StringWriter()))
			{
				var session = DcsRecordsTests.LogOn(office);
				var job = session.Jobs.Single(j => j.CustName == "Northfield Council");
				var controller = new JobDetail.JobDetailController { Session = session, Job = job };
				var output = TeamScreenTests.Drive(new UINavigationController(controller), session,
					"tap Start\nswitch switchReason3 on\ntap Commit\ntap Commit\nscreen\n");

				// Once the card is committed, reason switch 3 no longer appears in the dump.
				Assert.DoesNotContain("switchReason3", output);
				// the reason rows in the nib: from the last switch (y 298, 31 high) to the text field (y 368), and 20
				Assert.Equal(NewGullyCard().ContentView.Frame.Height - 59, GullyCard(controller.View).ContentView.Frame.Height);
			}
		}

		[Fact]
		public void AGullyCardWithAReasonAndAnOtherReasonTypedIsCommitted()
		{
			using (var office = DcsLogOnTests.StartBackOffice(new StringWriter()))
			{
				var session = DcsRecordsTests.LogOn(office);
				var job = session.Jobs.Single(j => j.CustName == "Northfield Council");
				// Typing an other reason does not stop the commit: the reasons are hidden, and
				// RootGrowth, from switch 3, stays on the gully.
				var output = TeamScreenTests.Drive(new UINavigationController(new JobDetail.JobDetailController { Session = session, Job = job }), session,
					"tap Start\nswitch switchReason3 on\ntype txtOther \"Grate stuck\"\ntap Commit\nscreen\n");

				Assert.DoesNotContain("switchReason3", output);
				Assert.Contains(job.Gullies[0].Reasons, r => r.Reason == Dalvaria.WasteOnBoard.Model.Gully.GullyReasonType.RootGrowth);
			}
		}

		static Gully.GullyCleaningCell NewGullyCard()
		{
			// Instantiate returns all of the nib's top-level objects, and the first gully cell
			// among them is taken; its height is the unshrunk reference.
			return Gully.GullyCleaningCell.Nib.Instantiate(null, null).OfType<Gully.GullyCleaningCell>().First();
		}

		/// <summary>The gully card shown in the view, found among all the views it holds.</summary>
		static Gully.GullyCleaningCell GullyCard(UIView view)
		{
			// Searches depth first: it returns the view itself if that is a gully card, otherwise
			// the first card found in its subviews in order, and null when there is none.
			return view as Gully.GullyCleaningCell ?? view.Subviews.Select(GullyCard).FirstOrDefault(c => c != null);
		}

		[Fact]
		public void ATipRecordsRowShowsItsDocketSiteAndNetWeightAFuelStopsItsStationAndLitres()
		{
			var site = new TipSite("Harbour Road 2, Northfield", "North transfer station");
			var tip = new Tip.TipRecordTableViewCell();
			// The tip row's net weight is weight in minus weight out, 12500 − 9000 = 3500, shown
			// with its unit as 3500(kg); the fourth label stays empty.
			tip.UpdateCell(new TipRecord(new TipSiteWasteTypeUom(site) { WasteTypeCode = "WF-101", WasteTypeDesc = "Residual waste", UOM = "kg" }) { DocketNum = "T-1", WeightInFloat = 12500, WeightOutFloat = 9000 });
			var fuel = new FuelStop.FuelStopRecordTableCellView();
			fuel.LayoutSubviews();
			fuel.UpdateCell(new FuelStopRecord { FuelStationName = "Harbour fuel", QtyInLitresFloat = 85.5f, ReceiptNum = "R-77" });

			// Labels are read from the cell's last subview, in that subview's order.
			var tipTexts = tip.Subviews.Last().Subviews.OfType<UILabel>().Select(l => l.Text).ToList();
			Assert.Equal(new[] { "T-1", "North transfer station", "WF-101 Residual waste (kg)", "", "3500(kg)" }, tipTexts.Take(5));
			var fuelTexts = fuel.Subviews.Last().Subviews.OfType<UILabel>().Select(l => l.Text).ToList();
			Assert.Contains("Harbour fuel", fuelTexts);
			// The receipt number is shown with a # in front of it.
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
				// A bin typed as B-7 and saved is on board: the button counts it, the list shows
				// it, and a container message ON for it goes out.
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
				// Three bins go on board. Edit, the first row and the Container 1100 l choice then
				// deliver B-7 on Bakery Miller, the selected job, leaving one bin off board.
				var output = TeamScreenTests.Drive(new UINavigationController(list), session,
					"tap btnBinOn\ntype txtSerialNum B-5\ntap Save\ntap btnBinOn\ntype txtSerialNum B-6\ntap Save\ntap btnBinOn\ntype txtSerialNum B-7\ntap Save\n" +
					"tap Edit\nrow 0.0\nscreen\nrow \"Container 1100 l\"\ntap Save\nscreen\nrow 1.0\nscreen\n");
				((DcsSessionDal)session.SessionDal).Flush();

				Assert.Contains("button \"Bin off Board (1)\"", output);
				Assert.Contains("1.0 label \"B-7\" | button \"Edit\"", output);
				Assert.Contains("txtSerialNum: text field \"B-7\"", output.Substring(output.LastIndexOf("[screen]")));
				Assert.Contains("-> 55 ContainerExchangeMessage ON_OFF=OFF CONTAINER_NO=B-7", printed.ToString());
				// Single requires exactly one OFF message, and that message carries 9001, the
				// bakery job's order line.
				Assert.Contains("ORDERLINE_REF=9001", printed.ToString().Split('\n').Single(l => l.Contains("ON_OFF=OFF")));
			}
		}

		/// <summary>The Tip/Fuel tab's list, its editors opened over it as the tab opens them, driven by the commands.</summary>
		static string DriveTipList(Session session, string commands)
		{
			var tips = new TipFuelRecordListViewController();
			// The list presents each editor it opens inside a new navigation controller of its
			// own, while the list itself is driven inside another.
			tips.ChangeToDetail = controller => tips.PresentViewController(new UINavigationController(controller), true, null);
			return TeamScreenTests.Drive(new UINavigationController(tips), session, commands);
		}

		[Fact]
		public void ATipRecordWithItsWeightsAndAFuelStopAddedFromTheTipFuelTabAreListedAndSent()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = DcsRecordsTests.LogOn(office);
				// The docket's site and waste flow are not typed, yet North transfer station and
				// WF-101 are shown and sent. The net 12500 − 9000 = 3500 is both shown and sent as
				// WEIGHT=3500. The fuel quantity shows two decimals, and the odometer reading
				// typed goes out with the end of refuelling.
				var output = DriveTipList(session,
					"tap Tipping\ntype txtDocketNum T-1\ntype txtWeightIn 12500\ntype txtWeightOut 9000\ntap Save\n" +
					"tap \"Fuel stops\"\ntype txtLocatioin Harbour fuel\ntype txtReceiptNum R-77\ntype txtOdometer 12400\ntype txtQty 85.5\ntype txtCost 140\ntap Save\nscreen\n");
				((DcsSessionDal)session.SessionDal).Flush();

				Assert.Contains("0.0 labDocketNum: label \"T-1\" | labName: label \"North transfer station\" | labLocation: label \"WF-101 Residual waste (kg)\" | labWeight: label \"3500(kg)\"", output);
				Assert.Contains("labFuelStationName: label \"Harbour fuel\" | labQtyInLitres: label \" 85.50 Litres\"", output);
				Assert.Contains("-> 4 WeighingDetailsWithoutOrderMessage ROUTE_UNIQUE_ID=5001", printed.ToString());
				Assert.Contains("WEIGH_TICKET_NUMBER=T-1 WEIGHT=3500 WASTE_FLOW_NR=WF-101", printed.ToString());
				Assert.Contains("-> 121 EndRefuelingMessage ODOMETER=12400", printed.ToString());
			}
		}

		[Fact]
		public void ASecondTipRecordSavedClosesOnlyItsEditorNotTheListShownOverAnotherScreen()
		{
			using (var office = DcsLogOnTests.StartBackOffice(new StringWriter()))
			{
				var session = DcsRecordsTests.LogOn(office);
				var host = new UIViewController();
				var tips = new TipFuelRecordListViewController();
				tips.ChangeToDetail = controller => tips.PresentViewController(new UINavigationController(controller), true, null);
				host.PresentViewController(new UINavigationController(tips), false, null);
				// Two tip records are saved in turn. After the second Save the list presents
				// nothing, while the host still presents the list.
				TeamScreenTests.Drive(host, session, "tap Tipping\ntype txtDocketNum T-1\ntap Save\ntap Tipping\ntype txtDocketNum T-2\ntap Save\n");

				Assert.Equal(2, session.TipRecords.Count);
				Assert.Null(tips.PresentedViewController);
				Assert.NotNull(host.PresentedViewController);
			}
		}

		[Fact]
		public void ATipRecordWithItsWeightsLeftEmptyIsSavedWithNoWeight()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = DcsRecordsTests.LogOn(office);
				// Typing with no text empties both weight fields, and the record is saved, shown
				// and sent with 0 as its weight.
				var output = DriveTipList(session,
					"tap Tipping\ntype txtDocketNum T-2\ntype txtWeightIn\ntype txtWeightOut\ntap Save\nscreen\n");
				((DcsSessionDal)session.SessionDal).Flush();

				Assert.Contains("0.0 labDocketNum: label \"T-2\" | labName: label \"North transfer station\" | labLocation: label \"WF-101 Residual waste (kg)\" | labWeight: label \"0(kg)\"", output);
				Assert.Contains("WEIGH_TICKET_NUMBER=T-2 WEIGHT=0 WASTE_FLOW_NR=WF-101", printed.ToString());
			}
		}

		[Fact]
		public void ATipRecordOnARouteWithNoTipSiteIsRefusedOnTheEditor()
		{
			// A session on FakeSessionDal has no tip site, so Save fails with the error label and
			// no record is added.
			var session = new Session(Model.FakeSessionDal.Create());
			var output = DriveTipList(session, "tap Tipping\ntype txtWeightIn 12500\ntap Save\nscreen\n");

			Assert.Contains("lblError: label \"Not saved: no tip site\"", output);
			Assert.Empty(session.TipRecords);
		}

		[Fact]
		public void ATipRecordEditedShowsItsNetWeightWithItsDecimalsAndOver100()
		{
			var session = new Session(Model.FakeSessionDal.Create());
			// Weight in 20.5 and weight out 150 give 129.5: the net is shown with its decimal and
			// as a positive number, even though in is less than out.
			var editor = NewTipEditor(session, new TipRecord(null) { WeightInFloat = 20.5f, WeightOutFloat = 150 });
			var output = TeamScreenTests.Drive(new UINavigationController(editor), session, "screen\n");

			Assert.Contains("labNetWeight: label \"129.5\"", output);
		}

		static Tip.TipRecordEditorViewController2 NewTipEditor(Session session, TipRecord record)
		{
			// The editor is built from the WasteOnBoard storyboard by its identifier. SetData gets
			// the session and null, then StartEditing gets the record, with null passed when a new
			// record is wanted.
			var editor = (Tip.TipRecordEditorViewController2)UIStoryboard.FromName("WasteOnBoard", null).InstantiateViewController("TipRecordEditor2");
			editor.SetData(session, null);
			editor.StartEditing(record);
			return editor;
		}

		static UILabel ErrorLabel(Tip.TipRecordEditorViewController2 editor)
		{
			// lblError is a non-public property, so it is read through reflection.
			return (UILabel)typeof(Tip.TipRecordEditorViewController2).GetProperty("lblError", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(editor);
		}

		/// <summary>
		/// The tip editor, closed with a follow-up number typed, no longer checks that number when a text field of
		/// another screen ends its editing; shown again, it checks it again.
		/// </summary>
		[Fact]
		public void ATipEditorClosedNoLongerChecksItsFollowUpNumberWhenAnotherFieldEndsItsEditing()
		{
			using (var office = DcsLogOnTests.StartBackOffice(new StringWriter()))
			{
				var session = DcsRecordsTests.LogOn(office);
				var editor = NewTipEditor(session, null);
				var host = new UIViewController();
				// Cancel finalizes the editor, and finalizing dismisses it from the host.
				editor.OnFinalized += (sender, e) => host.DismissViewController(true, null);
				host.PresentViewController(new UINavigationController(editor), false, null);
				TeamScreenTests.Drive(host, session, "row 0.0\ntype txtFollowUp 5\ntap Cancel\n");
				// A TextDidEndEditing notification with no object is posted on the main loop, as
				// if a field elsewhere ended its editing. The closed editor must leave its error
				// label empty.
				MainLoopRun.Run("another field's editing ends", () =>
					Foundation.NSNotificationCenter.DefaultCenter.PostNotificationName(UITextField.TextDidEndEditingNotification, null));

				Assert.Null(host.PresentedViewController);
				var error = ErrorLabel(editor);
				Assert.Equal("", error.Text);

				// Presented again, the editor checks the follow-up number on the same notification
				// and sets its error label. The dismissal in the same run closes the editor again.
				MainLoopRun.Run("the editor again and its field's editing ends", () => {
					host.PresentViewController(new UINavigationController(editor), false, null);
					Foundation.NSNotificationCenter.DefaultCenter.PostNotificationName(UITextField.TextDidEndEditingNotification, null);
					host.DismissViewController(false, null);
				});
				Assert.Equal("Next North transfer station Tip Sheet/Portion Number 0", error.Text);
			}
		}

		/// <summary>
		/// A follow-up number typed on a new tip record before its site is chosen from the list is not checked
		/// when its editing ends (there is no site to check it against yet), and the editor goes on.
		/// </summary>
		[Fact]
		public void AFollowUpNumberTypedBeforeTheTipSiteIsChosenIsLeftUnchecked()
		{
			using (var office = DcsLogOnTests.StartBackOffice(new StringWriter()))
			{
				var session = DcsRecordsTests.LogOn(office);
				var editor = NewTipEditor(session, null);
				var host = new UIViewController();
				host.PresentViewController(new UINavigationController(editor), false, null);
				// The follow-up number is typed before any row has picked the site.
				TeamScreenTests.Drive(host, session, "type txtFollowUp 5\n");
				try {
					MainLoopRun.Run("the follow-up number's editing ends", () =>
						Foundation.NSNotificationCenter.DefaultCenter.PostNotificationName(UITextField.TextDidEndEditingNotification, null));
				} finally {
					MainLoopRun.Run("the editor closed", () => host.DismissViewController(false, null));
				}

				var error = ErrorLabel(editor);
				Assert.Equal("", error.Text);
			}
		}

		[Fact]
		public void AContainerDeliveredWithItsNumberTypedIsRefusedUnlessTheYardHasItAndForcedWhenConfirmedAgain()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = DcsRecordsTests.LogOn(office);
				var job = session.Jobs.Single(j => j.JobNumber == "9004");
				// Job 9004's container SK-0999 is refused with an error label. SK-0998 then goes
				// out with reject reason 0, and a second OK forces it. The field ends up disabled
				// and the label reports the delivery.
				var output = TeamScreenTests.Drive(new UINavigationController(new JobDetail.JobDetailController { Session = session, Job = job }), session,
					"tap Start\ntype txtContainerNumber SK-0999\ntap OK\nwait 1\nscreen\ntype txtContainerNumber SK-0998\ntap OK\nwait 1\ntap OK\nwait 1\nscreen\n");

				Assert.Contains("lblErrorMessage: label \"Set up container is not accepted\"", output);
				Assert.Contains("txtContainerNumber: text field \"SK-0998\" (Container number) (disabled)", output);
				Assert.Contains("lblErrorMessage: label \"The container was delivered successfully\"", output);
				Assert.Contains("-> 55 ContainerExchangeMessage ON_OFF=OFF CONTAINER_NO=SK-0998 REJECT_REASON=0", printed.ToString());
				Assert.Contains("-> 56 ForceContainerExchangeMessage ON_OFF=OFF CONTAINER_NO=SK-0998", printed.ToString());
			}
		}
	}
}

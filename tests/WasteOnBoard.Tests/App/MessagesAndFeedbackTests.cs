/*
 * Runs the chat and the feedback form against the back office, with a session on the DirectSoap
 * SessionDal, and reads what the office printed to check the messages sent. The chat test sends
 * one driver text, receives an office message and a broadcast, and follows the unread counts until
 * the chat screen is shown. The feedback test sends a rating and then a zipped log of one time
 * window. UI work runs inside MainLoopRun.Run, and two helpers find views anywhere in a tree and
 * the topmost presented controller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.Feedback;
using Dalvaria.WasteOnBoard.Util;
using UIKit;
using WasteOnBoard.DORBENO.Chat;
using WasteOnBoard.DORBENO.Feedback;
using WasteOnBoard.Tests.DataAccess;
using Xunit;
using DcsSessionDal = Dalvaria.WasteOnBoard.DataAccess.DirectSoap.SessionDal;

namespace WasteOnBoard.Tests.App
{
	public class MessagesAndFeedbackTests
	{
		/// <summary>
		/// Searches depth first: a view's direct children of type T come first, then each child's
		/// descendants. A Single() on the result therefore fails if a second matching view sits
		/// anywhere below.
		/// </summary>
		static IEnumerable<T> Views<T>(UIView view) where T : UIView
		{
			return view.Subviews.OfType<T>().Concat(view.Subviews.SelectMany(Views<T>));
		}

		/// <summary>
		/// Follows PresentedViewController from the window's root to the last controller presented,
		/// where alerts are expected.
		/// </summary>
		static UIViewController Top(AppDelegateCommon app)
		{
			var top = app.Window.RootViewController;
			while (top.PresentedViewController != null)
				top = top.PresentedViewController;
			return top;
		}

		static Session LogOn(DcsSessionDal dal)
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var session = new Session(dal);
			DataAccess.DcsLogOnTests.Made.Add(session);
			// Picks the first offered route whenever the log-on reports more than one.
			session.MultipleRouteFounded += (s, e) => e.SelectedRoute = e.Routes[0];
			session.StartLogIn(new DeviceLoginInfo { TruckNo = "12", DriverId = "7" });
			// Polls at most 200 times at 50 ms, about ten seconds, and returns the session whether
			// or not the status reached NotYetKnown.
			for (int i = 0; i < 200 && session.Status != SessionStatus.NotYetKnown; i++)
				Thread.Sleep(50);
			return session;
		}

		[Fact]
		public void TheChatSendsTheDriversTextAndTheBackOfficesMessageStaysUnreadUntilTheChatShowsItWhileABroadcastIsAnAlert()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var dal = new DcsSessionDal(ServerType.ClearAfvalris, office.Url, "D-1");
				var session = LogOn(dal);
				var told = 0;
				session.UpdateUnreadChat += (s, e) => told++;
				// The window's root controller is only read through Top, which walks from it to
				// the presented broadcast alert and thank-you alert.
				var app = new AppDelegateCommon { Window = new UIWindow { RootViewController = new UIViewController() } };
				var chat = new ChatViewController { Session = session };
				MainLoopRun.Run("the chat", () =>
				{
					var field = Views<UITextField>(chat.View).Single();
					var send = Views<UIButton>(chat.View).Single();
					field.Text = "Running 10 minutes late";
					send.SendActionForControlEvents(UIControlEvent.TouchUpInside);
					// an empty message is left out
					send.SendActionForControlEvents(UIControlEvent.TouchUpInside);
					// Flush is called before each read of printed or of the session's messages, so
					// the checks see the exchanges just made.
					dal.Flush();
					// Exactly one MessageFromMobileMessage proves the second, empty send produced
					// nothing.
					Assert.Single(Regex.Matches(printed.ToString(), "-> 5 MessageFromMobileMessage"));
					Assert.Contains("-> 5 MessageFromMobileMessage MESSAGE_TEXT=Running 10 minutes late", printed.ToString());
					Assert.Equal(DriverMessageStatus.Delivered, session.DriverMessages.Single().Status);

					// Two office messages arrive: one from message.xml through the office's send
					// command, and one queued directly as a type 6 DCS_MESSAGE with a title. The
					// type 6 message does not join DriverMessages, whose count stays 2, but is
					// shown as an alert titled Depot.
					office.Execute("send " + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "message.xml"));
					office.Queue(office.LoggedOnDevice, new[] { XElement.Parse("<DCS_MESSAGE MESSAGE_TYPE='6'><MESSAGE_TEXT>Road closed at the bridge</MESSAGE_TEXT><TEXT_TYPE>2</TEXT_TYPE><TITLE>Depot</TITLE></DCS_MESSAGE>") });
					dal.Flush();
					Assert.Equal("Please call the office when you reach the depot", session.DriverMessages.LastDriverMessage.Text);
					// One unread message and one remote unread count: only the office's chat
					// message counts, not the driver's own text.
					Assert.Equal(new[] { 1, 1 }, new[] { session.DriverMessages.AmountOfUnreadMessage, session.RemoteUpdateUnreadCount });
					Assert.True(told > 0);
				});
				MainLoopRun.Run("the broadcast and the reading", () =>
				{
					var alert = Assert.IsType<UIAlertController>(Top(app));
					Assert.Equal(new[] { "Depot", "Road closed at the bridge" }, new[] { alert.Title, alert.Message });
					Assert.Equal(2, session.DriverMessages.Count);

					// shown as the home's chat card shows it
					Shown.Navigation().PushViewController(chat, true);
					// Pushing the chat marks everything read, so both counts drop to zero. Its
					// table lists both the sent and the received message.
					Assert.Equal(new[] { 0, 0 }, new[] { session.DriverMessages.AmountOfUnreadMessage, session.RemoteUpdateUnreadCount });
					Assert.Equal(2, (int)Views<UITableView>(chat.View).Single().NumberOfRowsInSection(0));
				});
			}
		}

		[Fact]
		public void TheFeedbackFormSendsItsRatingAndTheErrorsAndLogOfAWindowGoAsAZippedLogFile()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
				var session = new Session(new DcsSessionDal(ServerType.ClearAfvalris, office.Url, "D-1"));
				DataAccess.DcsLogOnTests.Made.Add(session);
				var app = new AppDelegateCommon { Window = new UIWindow { RootViewController = new UIViewController() } };
				var form = new AppFeedbackViewController(session);
				MainLoopRun.Run("the feedback form", () =>
				{
					Views<UITextField>(form.View).Single().Text = "Good app";
					// The rating buttons are found by their title. The one titled 4 reaches the
					// office as rating Positive.
					Views<UIButton>(form.View).Single(b => b.Title(UIControlState.Normal) == "4").SendActionForControlEvents(UIControlEvent.TouchUpInside);
					form.NavigationItem.RightBarButtonItem.SendClicked();
				});
				// The feedback reaches the office after the tap returns, so printed is polled for
				// up to about five seconds.
				for (int i = 0; i < 100 && !printed.ToString().Contains("feedback from"); i++)
					Thread.Sleep(50);
				Assert.Contains("feedback from " + ConfigManager.Instance.Configs.DeviceId + ": rating Positive: Good app", printed.ToString());
				UIViewController thanks = null;
				// Top is read inside MainLoopRun.Run. The loop retries every 100 ms, at most 50
				// times, until the thank-you alert is presented.
				for (int i = 0; i < 50 && !(thanks is UIAlertController); i++, Thread.Sleep(100))
					MainLoopRun.Run("the thanks", () => thanks = Top(app));
				Assert.Equal("Thank you for your feedback.", ((UIAlertController)thanks).Message);

				// the window is 10:00 to 11:00 of a day long past (another each run, the log store stays): one entry
				// before it, an error and an entry in it, one after
				var day = new DateTime(1990, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddDays(new Random().Next(10000));
				// Entries sit at 9:30 (Info), 10:30 (Error), 10:30 (Info) and 11:30 (Info). Only
				// the two at 10:30 fall between 10:00 and 11:00, so errors.txt gets one line and
				// log.txt two, the error included.
				foreach (var entry in new[] { Tuple.Create("Info", 9), Tuple.Create("Error", 10), Tuple.Create("Info", 10), Tuple.Create("Info", 11) })
					LogSQLiteDatabaseHelper.Default.Insert(new LogItem(entry.Item1, "Test", "at " + entry.Item2, null) { UtcTime = day.AddHours(entry.Item2).AddMinutes(30) }).Wait();
				session.SendLogAndError(day.AddHours(10), day.AddHours(11), "D-1");
				// The zip name is matched by pattern because its digits and underscores differ on
				// each run.
				Assert.Matches("log file of D-1: Logs_D-1_[0-9_]+\\.zip, [0-9]+ bytes: errors.txt 1 lines, log.txt 2 lines", printed.ToString());
			}
		}
	}
}

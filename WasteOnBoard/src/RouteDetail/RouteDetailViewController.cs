/*
 * Route detail screen built from cards: a header card, a progress card and a section of
 * instruction cards for the selected route's jobs, plus next/previous route buttons. Each
 * ViewDidAppear rebuilds the cards through UpdateView and takes the header from cell 0 to learn
 * when the route finishes. It also subscribes to Session.Updated, so later session changes run
 * UpdateCurrentView, which redraws on the main thread. ViewDidDisappear drops that subscription.
 * For route type "H", UpdateView stops after setting the top bar title, so no job cards are built.
 * Session must be set before the view appears, because UpdateView reads its trip without a null
 * check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.DORBENO.Break;
using Dalvaria.WasteOnBoard.Model.EBA;
using WasteOnBoard.DORBENO.Home;
using WasteOnBoard.DORBENO.Home.Cards;
using WasteOnBoard.DORBENO.JobDetail;
using WasteOnBoard.JobDetail;
using Dalvaria.WasteOnBoard.UILib;
using WasteOnBoard.UIViewControllers;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.RouteDetail
{
	[Register("RouteDetailViewController")]
	public partial class RouteDetailViewController : UICardsDetailViewController
	{
		#region Fields
		/// <summary>
		/// Only when this is false are the next/previous handlers attached in ViewDidAppear. The
		/// IntPtr and session-only constructors leave it false.
		/// </summary>
		private readonly bool _allowBack;

		private RouteDetailHeader _header;
		
		private GenericSectionCell _jobsSection;
		private UIButton _btnNext;
		private UIButton _btnPrev;
		

		#endregion

		#region Constructors

		/// <summary>
		/// Leaves Session and SelectedRoute unset.
		/// </summary>
		public RouteDetailViewController(IntPtr intpr)
		{
		}

		public RouteDetailViewController(Session session, Route selectedRoute, bool allowBack = true)
		{
			_allowBack = allowBack;
			Session = session;
			SelectedRoute = selectedRoute;
		}

		/// <summary>
		/// No route is selected here. CurrentRouteCell uses this constructor and then sets
		/// SelectedRoute itself.
		/// </summary>
		public RouteDetailViewController(Session session)
		{
			Session = session;
		}


	    #endregion


		#region Properties
		public Session Session { set; private get; }
		public Route SelectedRoute { set; private get; }
		#endregion
		
		#region Events and event handles

		private void CrudHeader()
		{
			// Assumes the first cell is a RouteDetailHeader; the cast throws otherwise. The
			// handler is removed before it is added, so repeated appearances keep one handler.
			_header = (RouteDetailHeader)GetCell(0);
			_header.OnRouteFinished -= OnRouteFinished;
			_header.OnRouteFinished += OnRouteFinished;
		}

		private void OnRouteFinished(object sender, EventArgs e)
		{
			// GetFirstCard must find a ProgressCell, which is moved to 100 when the header ends
			// the route.
			var progressBar = (ProgressCell)GetFirstCard(typeof(ProgressCell));
			progressBar.SetProgress(100);

			//hide the top bar
			LocalNotification.CurrentTopBar.Hidden = true;
		}

		private static void ShowEbaDetail(object sender, EbaInfo info)
		{
			UIApplication.SharedApplication.KeyWindow.RootViewController.PresentViewController(
				new EbaDetailController(info), true, null);
		}
		#endregion

		#region Other methods

		//update Job in Route
		private void UpdateJobInRoute()
		{
            // For each job, the first customer material with a non-"N/A" material decides. The job
            // is marked combined when another job on the route shares its CustId, so two jobs for
            // the same customer both become combined. Materials before that one set the flag
            // false. A job whose materials all lack a material or are "N/A" ends up false, and a
            // job with an empty material list keeps its flag.
            if (SelectedRoute != null)
            {
                if (SelectedRoute.Jobs != null)
                {
                    foreach (var job in SelectedRoute.Jobs)
                    {
                        foreach (var material in job.CustomerMaterials)
                        {
                            if (material.Material != null && material.Material.Description != "N/A")
                            {
                                if (SelectedRoute.Jobs.Count(j => j.CustId == job.CustId) == 1)
                                {
                                    job.IsCombinedJob = false;
                                }
                                else
                                {
                                    job.IsCombinedJob = true;
                                }
                                break;
                            }
                            else
                            {
                                job.IsCombinedJob = false;
                            }
                        }
                    }
                }
            }
		}

		private void UpdateView()
		{
			// Both buttons start disabled and are enabled only when a neighbouring route exists.
			// For example, the second of three routes enables both. A selected id missing from
			// Routes gives index -1, so only Next can be enabled, and it points at the first
			// route.
			_btnNext.Enabled = _btnPrev.Enabled = false;

            if (SelectedRoute != null)
            {
                if (Session != null && SelectedRoute != null && Session.Routes != null)
                {
                    //allow moving back/forward, otherwise user could get stuck in this screen when selected route is marked as finished
                    int routeIndex = Session.Routes.FindIndex(x => x.RouteUniqueId == SelectedRoute.RouteUniqueId);
                    _btnNext.Enabled = Session.Routes.ElementAtOrDefault(routeIndex + 1) != null;
                    _btnPrev.Enabled = Session.Routes.ElementAtOrDefault(routeIndex - 1) != null;
                }
            }


            var jobCards = new List<ISortableCardItem>();

            //Headway will not be added for HouseHold Waste route.
            if (Session.Trip.RouteType == "H")
            {
                LocalNotification.CurrentTopBar.Title = "House Hold";
                return;
            }

			if (SelectedRoute != null)
			{
				UpdateJobInRoute();
			}

            // The card list is emptied before the header, the progress bar and a new job section
            // are re-added, so each call rebuilds from scratch.
            RebuildView(new UIView[0]);

            UpdateCard(_headwayHeader);
            UpdateCard(_progressBar);
            _jobsSection = new GenericSectionCell("Awaiting");
            _jobsSection.OnFilterChanged += JobFilterChanged;

			// A failure while building the check-in card, including a missing SelectedRoute, is
			// written to the console and leaves _checkInItem as it was.
			try
			{
				_checkInItem = new InstructionSendCheckInCell(SelectedRoute.Jobs.Select(j => (ICheckInJob)j).ToList());

			}
			catch (Exception e)
			{
                Console.WriteLine("Check in job throw exception {0}", e.Message);
			}

			// An unfinished route puts the check-in card first and adds it to the section straight
			// away.
			if (SelectedRoute != null && SelectedRoute.EndTime == null)
            {
                jobCards.Insert(0, _checkInItem);
                _jobsSection.JobList.AddRange(jobCards);
            }
           
            var route1 = SelectedRoute;

            if (SelectedRoute != null)
            {
                foreach (var job in SelectedRoute.Jobs)
                {
                    // Every job becomes a read-only instruction card. Jobs with a scheduled time
                    // description and other jobs each get one type while the route is open and a
                    // different one once it has ended.
                    var instruCard = new InstructionCell(job, Session.Trip.RouteType == "S");

                    if (!string.IsNullOrEmpty(job.ScheduledTimeDesc))
                    {
                        instruCard.InstructionType = route1.EndTime == null ? InstructionType.ScheduledJob : InstructionType.ScheduledJobSent;
                    }
                    else
                    {
                        instruCard.InstructionType = route1.EndTime == null ? InstructionType.ScheduledInstruction : InstructionType.Instruction;
                    }
                    instruCard.ReadOnly = true;
                    jobCards.Add(instruCard);

                }
            }

            // Cards are ordered by SortKey with the default string comparer, which is
            // culture-sensitive and puts nulls first.
            jobCards.Sort((a, b) => Comparer<string>.Default.Compare(a.SortKey, b.SortKey));

            _jobsSection.JobList.AddRange(jobCards);

			const string cardTitle = "";
			AddCard(cardTitle, _jobsSection, true);

		}

		private void UpdateNav()
		{
			

		}

		private void HandleTouchUpInsideNext(object sender, EventArgs e)
		{
			ShowNextRoute(Session, SelectedRoute);

		}

		private void HandleTouchUpInsidePrev(object sender, EventArgs e)
		{
			ShowPrevRoute(Session, SelectedRoute);
		}

		private void CreateButtons()
		{
			//as const value
			const int buttonSize = 38;
			const int cornerRadius = 5;

			//create the next and previous buttons
			var uiColor = UIColor.FromRGB(219, 219, 219);
			// 38-point square buttons with rounded corners and a light grey background: Previous
			// at x 10, Next at x 60.
			_btnNext = UIViewUtil.CreateCustomUIButton(_btnNext, new RectangleF(60, 0, buttonSize, buttonSize), UIButtonType.Custom, uiColor,
					"Next Route", cornerRadius);
			_btnPrev = UIViewUtil.CreateCustomUIButton(_btnPrev, new RectangleF(10, 0, buttonSize, buttonSize), UIButtonType.Custom, uiColor,
					"Previous Route", cornerRadius);
		}

		private void JobFilterChanged(object sender, EventArgs e)
		{
			// Awaiting replaces the section's list with cards for unstarted jobs, those whose
			// ActualStartTime is still the default. Arrived appends cards for started but
			// unfinished jobs, and Left appends cards for finished jobs, both to the existing
			// list.
			switch (CurrentView)
			{
				case ControllerView.Awaiting:
					_jobsSection.JobList =
						SelectedRoute.Jobs.Where(j => j.Extra.ActualStartTime == default(DateTime))
						.Select(j => new InstructionCell(j, Session.Trip.RouteType == "S")
						{
							InstructionType = !string.IsNullOrEmpty(j.ScheduledTimeDesc) ? InstructionType.ScheduledJob : InstructionType.ScheduledInstruction
						})
						.Cast<ICardItem>()
						.ToList();
					break;
				case ControllerView.Arrived:
					_jobsSection.JobList.AddRange(
						SelectedRoute.Jobs.Where(j => j.Extra.ActualStartTime != default(DateTime) && j.Extra.ActualEndTime == default(DateTime))
						.Select(j => new JobSendCheckInCell((Dalvaria.WasteOnBoard.Model.Job)j, false))
						.Cast<ICardItem>()
						.ToList());
					break;
				case ControllerView.Left:
					_jobsSection.JobList.AddRange(
						SelectedRoute.Jobs.Where(j => j.Extra.ActualEndTime != default(DateTime))
						.Select(j => new WasteSectionCell((Dalvaria.WasteOnBoard.Model.Job)j))
						.Cast<ICardItem>().ToList());
					break;
			}
		}

		#endregion

		#region Overrides

		public override void ViewDidAppear(bool animated)
		{
			// Order matters here: cards are rebuilt before CrudHeader reads cell 0.
			// UpdateCurrentView with a null sender then skips the publish and check steps and
			// queues one more rebuild on the main thread.
			base.ViewDidAppear(animated);

			if (_jobsSection != null)
			{
				_jobsSection.OnFilterChanged -= JobFilterChanged;
				_jobsSection.OnFilterChanged += JobFilterChanged;
			}

			UpdateView();
			CrudHeader();

			UpdateCurrentView(sender: null, e: null);

			if (!_allowBack)
			{
				if (_btnNext != null)
				{
					_btnNext.TouchUpInside -= HandleTouchUpInsideNext;
					_btnNext.TouchUpInside += HandleTouchUpInsideNext;
				}
		
				if (_btnPrev != null)
				{
					_btnPrev.TouchUpInside -= HandleTouchUpInsidePrev;
					_btnPrev.TouchUpInside += HandleTouchUpInsidePrev;
				}
			}
			
			UpdateNav();
			if (Session != null && SelectedRoute != null)
			{
				// The top bar shows the truck number, a dash and the route's display name.
				LocalNotification.CurrentTopBar.Title = Session.TruckNr + " - " + SelectedRoute.DisplayName;
			}

			// The handler is removed before it is added, so repeated appearances keep a single
			// Session.Updated subscription.
			Session.Updated -= UpdateCurrentView;
			Session.Updated += UpdateCurrentView;
		}

		private void UpdateCurrentView(object sender, EventArgs e)
		{
			// A session sender is passed to HasPublished and HasChecked first. The rebuild itself
			// is always marshalled to the main thread, since Updated may be raised elsewhere.
			if (sender != null)
			{
				HasPublished(sender as Session);
				HasChecked(sender as Session);
			}

			InvokeOnMainThread(() => UpdateView());
		}


		public override void ViewDidDisappear(bool animated)
		{
			base.ViewDidDisappear(animated);
			if (Session != null)
			{
				Session.Updated -= UpdateCurrentView;
			}
		}

		#endregion
		#region Manual code

		#region Outlets


		private void ReleaseDesignerOutlets ()
		{
		}

		#endregion Outlets
		#endregion Manual code
    }


}

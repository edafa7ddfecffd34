/*
 * A header cell for a household job in the session's job list. Session must be set before Job,
 * because the Job setter reads Session.Jobs to pick the status icons, labels and visible buttons.
 * The evacuation and fail buttons run ReportLastEvacuation or FailJob on a worker thread, then
 * return to the main thread. For the last job they only refresh the icons; for any other job they
 * mark it done, record an undo entry and renumber every later job. UpdateView recomputes the
 * second icon and the button states from the first job in the list.
 */
using System;
using System.Threading.Tasks;
using BigTed;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.JobDetail
{
	[Register("HouseHoldHeaderView")]
	public partial class HouseHoldHeaderView : UITableViewCell, IUpdatableView
	{
		private const string LogSource = "House hold header";

		public static readonly NSString Key = new NSString("HouseHoldHeaderView");

        public static readonly UINib Nib = UINib.FromName(Key, NSBundle.MainBundle);

		protected HouseHoldHeaderView(IntPtr handle)
			: base(handle)
		{
		}

		private static bool IsPhone
		{
			get
			{
				return UIDevice.CurrentDevice.UserInterfaceIdiom.Equals(UIUserInterfaceIdiom.Phone);
			}
		}

		#region IBoutlets

		[Outlet("btnEvacuation")]
		private UIButton btnEvacuation { set; get; }

		[Outlet("btnFail")]
		private UIButton btnFail { set; get; }

		[Outlet("imgJobStatusIcon")]
		private UIImageView imgJobStatusIcon { set; get; }

		[Outlet("imgJobStatusIcon2")]
		private UIImageView imgJobStatusIcon2 { set; get; }

		[Outlet("lblJobState")]
		private UILabel lblJobState { set; get; }

		[Outlet("lblJobTitle")]
		private UILabel lblJobTitle { set; get; }

		[Outlet("lblSequence")]
		private UILabel lblSequence { set; get; }

		[Outlet("lblUpdateTime")]
		private UILabel lblUpdateTime { set; get; }

		private void ReleaseDesignerOutlets()
		{
		}

		#endregion

		private Job _job;

		public Job Job
		{
			private get { return _job; }
			set
			{
				_job = value;

			    // The second icon shows a tick when this job is first in the list, and the
			    // sequence-last icon otherwise. The other icon is blank only for the last job.
			    // With jobs A, B and C: A gets tick and next, and C gets seqlast and blank.
			    if (Session.Jobs.Count > 0)
                    imgJobStatusIcon2.Image = (Session.Jobs[0] == value) ? UIImage.FromFile("Images/icon_tick.png") : UIImage.FromFile("Images/icon_seqlast.png");

                imgJobStatusIcon.Image = (Session.Jobs.Count == 0 || Session.Jobs[Session.Jobs.Count - 1] != value) ? UIImage.FromFile("Images/icon_next.png") : UIImage.FromFile("Images/icon_blank.png");

                // Both action buttons are hidden for a completed job. The handlers later read
                // btnFail.Hidden to choose the state text.
                btnEvacuation.Hidden = Job.JobStatus == JobStatus.Completed;
                btnFail.Hidden = btnEvacuation.Hidden;
			    lblJobTitle.Text = value.CustName;

                if(Job.JobStatus == JobStatus.Completed)
                    lblUpdateTime.Text = Resources.GetString(
                            Resources.Ids.HouseHoldHeaderView.SlowerBarrelsSelected,
                            (value is VacuumCardoboardEnclosedCollection)
                                ? Resources.GetString(
                                    Resources.Ids.HouseHoldHeaderView.SlowerBarrels)
                                : Resources.GetString(
                                    Resources.Ids.HouseHoldHeaderView.StoredEnclosedBin));
                else
                    lblUpdateTime.Text = (value is VacuumCardoboardEnclosedCollection)
                        ? Resources.GetString(Resources.Ids.HouseHoldHeaderView.SlowerBarrels):
                Resources.GetString(Resources.Ids.HouseHoldHeaderView.StoredEnclosedBin);

                btnEvacuation.HeightAnchor.ConstraintEqualTo(27);
                btnEvacuation.WidthAnchor.ConstraintEqualTo(112);

			    btnFail.HeightAnchor.ConstraintEqualTo(27);

				lblSequence.Text = value.SequenceDisplay;

                foreach (var view in ContentView.Subviews)
                    view.TranslatesAutoresizingMaskIntoConstraints = false;

				// Removing before adding keeps one handler per button, however often Job is set.
				btnEvacuation.TouchUpInside -= BtnEvacuationOnTouchUpInside;
				btnEvacuation.TouchUpInside += BtnEvacuationOnTouchUpInside;

				btnFail.TouchUpInside -= BtnFailOnTouchUpInside;
				btnFail.TouchUpInside += BtnFailOnTouchUpInside;

                ButtonState(btnEvacuation, Job.JobStatus != JobStatus.Completed);
            }
		}

		private void BtnEvacuationOnTouchUpInside(object sender, EventArgs eventArgs)
		{
			var button = sender as UIButton;
            // Disabled at once, so a second tap cannot start another report while this one runs.
            button.Enabled = false;

		    lblSequence.Enabled = true;
			lblJobTitle.SizeToFit();

			BTProgressHUD.Show(Resources.GetString(
                Resources.Ids.Common.Updating24),
				-1,
				ProgressHUD.MaskType.Black);

			// The session call runs on a thread-pool thread; the continuation switches back to the
			// main thread before touching any views.
			Task.Run(() => Session.ReportLastEvacuation(Job))
			          .ContinueWith(t =>
								BeginInvokeOnMainThread(() =>
				{
					// A failed call changes nothing: the job stays as it was and the button is
					// enabled again.
					if (t.IsFaulted)
					{
						button.Enabled = true;
						BTProgressHUD.Dismiss();
						return;
					}
					// The last job in the list gets only the blank icon and a refresh. Any other
					// job is marked complete and the jobs after it are renumbered.
					if(Session.Jobs[Session.Jobs.Count - 1] == Job)
					{
						imgJobStatusIcon.Image = UIImage.FromFile("Images/icon_blank.png");
						UpdateView();
					}
					else
					{
						imgJobStatusIcon.Image = UIImage.FromFile("Images/icon_next.png");
						UpdateView();
					    var job = Job;
						ButtonState(btnEvacuation, false);
						ButtonState(btnFail, false);
					    lblSequence.Enabled = false;
					    // Only this handler marks the job complete locally; the fail handler does
					    // not.
					    job.SetAsCompleteForHouseHold();
						lblJobState.Text = btnFail.Hidden ? "None" : "Fail";

						var index = Session.Jobs.IndexOf(Job);

					    var firstIndex = Session.Jobs.IndexOf(Session.UndoJobDetail.Job);
						var lastIndex = Session.Jobs.IndexOf(Job);

						if(Session.UndoJobDetail.Job != null)
						{
							firstIndex = Session.Jobs.IndexOf(Session.UndoJobDetail.Job);
						}

						// The undo job is replaced only when the recorded undo job sits at index 0
						// of the list.
						if (firstIndex == 0)
							Session.UndoJobDetail.Job = job;

						// The undo entry records the job's displayed sequence with its one-based
						// position (index 1 gives 2), the time in UTC, and the job's status after
						// completion.
						Session.UndoJobDetail.JobIndex.Add(new Tuple<string, int>(Job.SequenceDisplay, lastIndex + 1));
						Session.UndoJobDetail.Timestamp.Add(DateTime.UtcNow);
						Session.UndoJobDetail.StatusType.Add(job.JobStatus);

						// Every later job gets its list index as its Sequence and is saved. With 5
						// jobs and this one at index 1, the jobs at 2, 3 and 4 get 2, 3 and 4. The
						// sequence is saved after each addition only for normal drivers.
						while (++index < Session.Jobs.Count)
						{
						    job = Session.Jobs[index];
							job.Sequence = index;
							Session.Jobs.SaveJob(job);

							var tuple = new Tuple<string,int>(job.JobNumber, index);
							Session.JobSequence.Add(tuple);

							if(Session.CollectionDriver == DriverType.Normal)
							{
								Session.JobSequence.Save();
							}
						}
					}

					BTProgressHUD.Dismiss();
				}));
		}

		/// <summary>
		/// Follows the same flow as the evacuation handler, except the job is not marked complete
		/// locally. Its status in the undo entry is whatever FailJob left.
		/// </summary>
		private void BtnFailOnTouchUpInside(object sender, EventArgs eventArgs)
		{
            btnFail.Enabled = false;
		    btnFail.Highlighted = false;

			BTProgressHUD.Show(Resources.GetString(
                Resources.Ids.Common.Updating24),
				-1,
				ProgressHUD.MaskType.Black);

            // Fails the job with no reason code and no text.
            Task.Run(() => Session.FailJob(Job, null, null))
					  .ContinueWith(t => 
			              BeginInvokeOnMainThread(() =>
				{
					if (t.IsFaulted)
					{
						btnFail.Enabled = true;
						BTProgressHUD.Dismiss();
						return;
					}
					if(Session.Jobs[Session.Jobs.Count - 1] == Job)
					{
						imgJobStatusIcon.Image = UIImage.FromFile("Images/icon_blank.png");
						UpdateView();
					}
					else
					{
						imgJobStatusIcon.Image = UIImage.FromFile("Images/icon_next.png");
						UpdateView();
					    var job = Job;
						ButtonState(btnEvacuation, false);
						ButtonState(btnFail, false);

                        lblSequence.Enabled = false;
						lblJobState.Text = btnFail.Hidden ? "None" : "Fail";

						var index = Session.Jobs.IndexOf(Job);

					    var firstIndex = Session.Jobs.IndexOf(Session.UndoJobDetail.Job);
						var lastIndex = Session.Jobs.IndexOf(Job);

						if(Session.UndoJobDetail.Job != null)
						{
							firstIndex = Session.Jobs.IndexOf(Session.UndoJobDetail.Job);
						}

						if (firstIndex == 0)
							Session.UndoJobDetail.Job = job;

						Session.UndoJobDetail.JobIndex.Add(new Tuple<string, int>(Job.SequenceDisplay, lastIndex + 1));
						Session.UndoJobDetail.Timestamp.Add(DateTime.UtcNow);
                        Session.UndoJobDetail.StatusType.Add(job.JobStatus);

                        while (++index < Session.Jobs.Count)
						{
							job = Session.Jobs[index];
							job.Sequence = index;

							Session.Jobs.SaveJob(job);

							var tuple = new Tuple<string,int>(job.JobNumber, index);
							Session.JobSequence.Add(tuple);

							if(Session.CollectionDriver == DriverType.Normal)
							{
								Session.JobSequence.Save();
							}
						}
					}

					BTProgressHUD.Dismiss();
				}));
		}

		/// <summary>
		/// The setter is public and the getter private. It must be assigned before Job and before
		/// any button is pressed.
		/// </summary>
		public Session Session { set; private get; }

		public void UpdateView()
		{
			LastEvacuation();
		}

		private void LastEvacuation()
		{
            UIImage icon;
		    var iconView2 = imgJobStatusIcon2;

            // With no jobs, the second icon is hidden and the buttons are left as they are.
            if (Session.Jobs.Count < 1)
			{
			    iconView2.Hidden = true;
				return;
			}

			var job = Session.Jobs[0];
            
            iconView2.Hidden = false;

			// Only the first job in the list keeps evacuation enabled and shows "Last". If the
			// first job is a different, completed job, the state label shows that job's status
			// name; otherwise the label is empty. Fail is disabled in every case.
			if (job == Job)
			{
                icon = UIImage.FromFile("Images/icon_tick.png");
				ButtonState(btnEvacuation, true);
				ButtonState(btnFail, false);
				lblJobState.Text = "Last";
			}
			else if (job.JobStatus == JobStatus.Completed)
			{
                icon = UIImage.FromFile("Images/icon_report.png");
				ButtonState(btnEvacuation, false);
				ButtonState(btnFail, false);
				lblJobState.Text = job.JobStatus.ToString();
			}
			else
			{
                icon = UIImage.FromFile("Images/icon_seqlast.png");
				ButtonState(btnEvacuation, false);
				ButtonState(btnFail, false);
				lblJobState.Text = "";
			}


		    iconView2.Image = icon;
		}

		/// <summary>
		/// An action the job cannot take now is shown dimmed and does not react.
		/// </summary>
		private static void ButtonState(UIButton button, bool enabled)
		{
			button.Enabled = enabled;
			button.Alpha = enabled ? 1f : 0.5f;
		}

		private void OnSessionUpdate(object sender, EventArgs args)
		{
		}
	}
}

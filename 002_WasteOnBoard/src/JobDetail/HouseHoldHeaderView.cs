using System;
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

			    // The first current job gets a tick and every other job gets the "last" icon; the
			    // icon is left unchanged when the list is empty.
			    if (Session.CurrentJobs.Count > 0)
                    imgJobStatusIcon2.Image = (Session.CurrentJobs[0] == value) ? UIImage.FromFile("Images/icon_tick.png") : UIImage.FromFile("Images/icon_seqlast.png");

                // Every job except the last in the list shows the "next" arrow; the last shows a
                // blank icon.
                imgJobStatusIcon.Image = (Session.CurrentJobs.Count == 0 || Session.CurrentJobs[Session.CurrentJobs.Count - 1] != value) ? UIImage.FromFile("Images/icon_next.png") : UIImage.FromFile("Images/icon_blank.png");

                // Both action buttons hide once the job is evacuated or complete.
                btnEvacuation.Hidden = Job.Status == JobStatusType.Evacuated || Job.Status == JobStatusType.Complete;
                btnFail.Hidden = btnEvacuation.Hidden;
			    lblJobTitle.Text = value.Title;

                if(Job.Status == JobStatusType.Evacuated)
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

                // These constraints are created but never activated, so they do not affect layout.
                btnEvacuation.HeightAnchor.ConstraintEqualTo(27);
                btnEvacuation.WidthAnchor.ConstraintEqualTo(112);

			    btnFail.HeightAnchor.ConstraintEqualTo(27);

				lblSequence.Text = value.Identifier;

                foreach (var view in ContentView.Subviews)
                    view.TranslatesAutoresizingMaskIntoConstraints = false;

				// Removing before adding keeps one handler per button when the cell is reused and
				// Job is set again.
				btnEvacuation.TouchUpInside -= BtnEvacuationOnTouchUpInside;
				btnEvacuation.TouchUpInside += BtnEvacuationOnTouchUpInside;

				btnFail.TouchUpInside -= BtnFailOnTouchUpInside;
				btnFail.TouchUpInside += BtnFailOnTouchUpInside;

                ButtonState(btnEvacuation, Job.Status != JobStatusType.Evacuated);
            }
		}

		private void BtnEvacuationOnTouchUpInside(object sender, EventArgs eventArgs)
		{
			var button = sender as UIButton;
            // Disabled at once so a second tap cannot start another evacuation while one is
            // running.
            button.Enabled = false;

		    lblSequence.Enabled = true;
			lblJobTitle.SizeToFit();

			BTProgressHUD.Show(Resources.GetString(
                Resources.Ids.Common.Updating24),
				-1,
				ProgressHUD.MaskType.Black);

			DataAccess.Job.EvacuateAsync(Job, 
                Session.CurrentJobs, 
                Session.CurrentPhoto.JobFilename.Invoke(Job))
			          .ContinueWith(t =>
								BeginInvokeOnMainThread(() =>
				{
					// The task result is not checked; the UI updates the same way whether the call
					// succeeded or failed.
					if(Session.CurrentJobs[Session.CurrentJobs.Count - 1] == Job)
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
					    // The local status is changed after the call returns and before the undo
					    // entry is recorded.
					    job.Status = JobStatusType.Evacuated;
						lblJobState.Text = btnFail.Hidden ? "None" : "Fail";

						var index = Session.CurrentJobs.IndexOf(Job);

					    // IndexOf gives -1 when the undo job is not in the list.
					    var firstIndex = Session.CurrentJobs.IndexOf(Session.UndoJobDetail.Job);
						var lastIndex = Session.CurrentJobs.IndexOf(Job);

						if(Session.UndoJobDetail.Job != null)
						{
							firstIndex = Session.CurrentJobs.IndexOf(Session.UndoJobDetail.Job);
						}

						// The undo anchor job is replaced only when the current anchor is the
						// first job in the list.
						if (firstIndex == 0)
							Session.UndoJobDetail.Job = job;

						// Stores a one-based position, e.g. the job at index 2 is recorded as 3.
						Session.UndoJobDetail.JobIndex.Add(new Tuple<string, int>(Job.SequenceNumber, lastIndex + 1));
						Session.UndoJobDetail.Timestamp.Add(DateTime.UtcNow);
						Session.UndoJobDetail.StatusType.Add(job.Status);

						// Every later job gets its list index as its sequence and is saved, e.g.
						// jobs at 3, 4 and 5 get sequences 3, 4 and 5.
						while (++index < Session.CurrentJobs.Count)
						{
						    job = Session.CurrentJobs[index];
							job.Sequence = index;
							job.Save();

							var tuple = new Tuple<string,int>(job.Id, index);
							Session.JobSequence.Add(tuple);

							if(Session.CollectionDriver == DriverType.Normal)
							{
								// Normal drivers save the sequence list after each entry; other
								// driver types only add it in memory.
								Session.JobSequence.Save();
							}
						}
					}

					// The HUD is dismissed on both branches.
					BTProgressHUD.Dismiss();
				}));
		}

		private void BtnFailOnTouchUpInside(object sender, EventArgs eventArgs)
		{
            btnFail.Enabled = false;
		    btnFail.Highlighted = false;

			BTProgressHUD.Show(Resources.GetString(
                Resources.Ids.Common.Updating24),
				-1,
				ProgressHUD.MaskType.Black);

            // Fails the job with no reason and no extra data, passing on the profile's forced COD
            // check setting.
            DataAccess.Job.FailWithReasonAsync(Job, Session.Profile.ForceCodChecks, null, null)
					  .ContinueWith(t => 
			              BeginInvokeOnMainThread(() =>
				{
					if(Session.CurrentJobs[Session.CurrentJobs.Count - 1] == Job)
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
                        // A failed job is recorded with the Evacuated status, the same as an
                        // evacuation.
                        job.Status = JobStatusType.Evacuated;
						lblJobState.Text = btnFail.Hidden ? "None" : "Fail";

						var index = Session.CurrentJobs.IndexOf(Job);

					    var firstIndex = Session.CurrentJobs.IndexOf(Session.UndoJobDetail.Job);
						var lastIndex = Session.CurrentJobs.IndexOf(Job);

						if(Session.UndoJobDetail.Job != null)
						{
							firstIndex = Session.CurrentJobs.IndexOf(Session.UndoJobDetail.Job);
						}

						if (firstIndex == 0)
							Session.UndoJobDetail.Job = job;

						Session.UndoJobDetail.JobIndex.Add(new Tuple<string, int>(Job.SequenceNumber, lastIndex + 1));
						Session.UndoJobDetail.Timestamp.Add(DateTime.UtcNow);
                        // The undo history also records Evacuated for a failure.
                        Session.UndoJobDetail.StatusType.Add(JobStatusType.Evacuated);

                        while (++index < Session.CurrentJobs.Count)
						{
							job = Session.CurrentJobs[index];
							job.Sequence = index;

							job.Save();

							var tuple = new Tuple<string,int>(job.Id, index);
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

		public Session Session { set; private get; }

		public void UpdateView()
		{
			LastEvacuation();
		}

		/// <summary>
		/// Looks only at the first current job; an empty list hides the secondary icon and leaves
		/// the buttons as they are.
		/// </summary>
		private void LastEvacuation()
		{
            UIImage icon;
		    var iconView2 = imgJobStatusIcon2;

            if (Session.CurrentJobs.Count < 1)
			{
			    iconView2.Hidden = true;
				return;
			}

			var job = Session.CurrentJobs[0];
            
            iconView2.Hidden = false;

			if (job == Job)
			{
                icon = UIImage.FromFile("Images/icon_tick.png");
				// For the first job only the evacuation button is enabled; failing it is not
				// offered.
				ButtonState(btnEvacuation, true);
				ButtonState(btnFail, false);
				lblJobState.Text = "Last";
			}
			else if (job.IsComplete)
			{
                icon = UIImage.FromFile("Images/icon_report.png");
				ButtonState(btnEvacuation, false);
				ButtonState(btnFail, false);
				// For a completed first job the label shows its status text instead.
				lblJobState.Text = job.Status.FromFlag(true);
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

		private void OnSessionUpdate(object sender, EventArgs args)
		{
		}
	}
}

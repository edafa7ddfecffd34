using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.EBA;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.RouteDetail
{
	/// <summary>Which jobs of the route the job section lists.</summary>
	public enum ControllerView
	{
		Awaiting,
		Arrived,
		Left
	}

	public enum InstructionType
	{
		Instruction,
		ScheduledInstruction,
		ScheduledJob,
		ScheduledJobSent
	}

	/// <summary>
	/// A card for one job of the route; cards sort by the job's sequence.
	/// </summary>
	public class RouteJobCell : UITableViewCell, ISortableCardItem
	{
		public RouteJobCell(Dalvaria.WasteOnBoard.Model.Job job)
		{
			Job = job;
			TextLabel.Text = job.CustName;
		}

		public Dalvaria.WasteOnBoard.Model.Job Job { get; }

		public string SortKey => Job.Sequence.ToString("D6");

		public UIView CardView => this;

		public event EventHandler CardItemUpdated;

		protected void OnCardItemUpdated()
		{
			CardItemUpdated?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>A job's instruction; self-service routes show it to the customer as well.</summary>
	public class InstructionCell : RouteJobCell
	{
		private InstructionType _instructionType;

		public InstructionCell(Dalvaria.WasteOnBoard.Model.Job job, bool selfService) : base(job)
		{
			SelfService = selfService;
		}

		public bool SelfService { get; }

		public bool ReadOnly { get; set; }

		public InstructionType InstructionType
		{
			get { return _instructionType; }
			set
			{
				_instructionType = value;
				OnCardItemUpdated();
			}
		}
	}

	/// <summary>A job the truck has arrived at, with its check-in sent or not.</summary>
	public class JobSendCheckInCell : RouteJobCell
	{
		public JobSendCheckInCell(Dalvaria.WasteOnBoard.Model.Job job, bool sent) : base(job)
		{
			Sent = sent;
		}

		public bool Sent { get; }
	}

	/// <summary>A job the truck has left, with the waste it took.</summary>
	public class WasteSectionCell : RouteJobCell
	{
		public WasteSectionCell(Dalvaria.WasteOnBoard.Model.Job job) : base(job)
		{
			TextLabel.Text = job.CustName + " " + job.WasteType;
		}
	}

	/// <summary>
	/// The card that checks in at the route's jobs; it comes first, so its key sorts before the jobs'.
	/// </summary>
	public class InstructionSendCheckInCell : UITableViewCell, ISortableCardItem
	{
		public InstructionSendCheckInCell(List<ICheckInJob> jobs)
		{
			Jobs = jobs;
			TextLabel.Text = jobs.Count(j => j.Extra == null || j.Extra.ActualStartTime == default(DateTime)) + " / " + jobs.Count;
		}

		public List<ICheckInJob> Jobs { get; }

		public string SortKey => string.Empty;

		public UIView CardView => this;

		public event EventHandler CardItemUpdated;
	}

	/// <summary>The route's progress, in percent.</summary>
	public class ProgressCell : UITableViewCell, ICardItem
	{
		private readonly UIProgressView _progress = new UIProgressView();

		public ProgressCell()
		{
			ContentView.AddSubview(_progress);
		}

		public float Progress => _progress.Progress * 100;

		public void SetProgress(float percent)
		{
			_progress.Progress = percent / 100;
			CardItemUpdated?.Invoke(this, EventArgs.Empty);
		}

		public UIView CardView => this;

		public event EventHandler CardItemUpdated;
	}

	/// <summary>Shows a transport document.</summary>
	public class EbaDetailController : UIViewController
	{
		public EbaDetailController(EbaInfo info)
		{
			Info = info;
		}

		public EbaInfo Info { get; }
	}

	public static class UIViewUtil
	{
		/// <summary>
		/// Makes the button (a new one when null) with the frame, background, title and rounded corners.
		/// </summary>
		public static UIButton CreateCustomUIButton(UIButton button, RectangleF frame, UIButtonType type, UIColor background, string title, int cornerRadius)
		{
			button = button ?? new UIButton(type);
			button.Frame = new CoreGraphics.CGRect(frame.X, frame.Y, frame.Width, frame.Height);
			button.BackgroundColor = background;
			button.SetTitle(title, UIControlState.Normal);
			button.Layer.CornerRadius = cornerRadius;
			return button;
		}
	}
}

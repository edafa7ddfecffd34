/*
 * Models a team break whose title texts are all the fixed string "Break" and whose kind is
 * ActivityType.Break. It exposes a Click event that a caller raises through OnClick.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.Activity
{
	public class BreakActivity : BaseActivity
	{
		#region Constructors

		/// <summary>
		/// A break of the team: its texts are "Break".
		/// </summary>
		public BreakActivity ()
		{
			Title = ProgressTitle = GATitle = "Break";
			Kind = ActivityType.Break;
		}

		/// <summary>
		/// Chains to the parameterless constructor, so the texts and kind are set before the
		/// handler is subscribed.
		/// </summary>
		public BreakActivity (EventHandler onClick)
			: this ()
		{
			Click += onClick;
		}

		#endregion
		
		#region Properties

		public override string ProgressTitle {get;}

		public override string GATitle {get;}

		public override ActivityType Kind {get;}

		public override string Title {get;}

		#endregion

		#region Events

		public event EventHandler Click;

		#endregion

		#region Public Methods

		public void OnClick ()
		{
			// Copies the delegate to a local so the null check and the call see the same delegate,
			// even if Click changes in between.
			var handler = Click;
			if (handler != null)
			{
				handler (this, EventArgs.Empty);
			}
		}

		#endregion
	}
}

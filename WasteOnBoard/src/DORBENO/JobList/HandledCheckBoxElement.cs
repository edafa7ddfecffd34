using MonoTouch.Dialog;

namespace WasteOnBoard.Dorbeno.JobList
{
	/// <summary>
	/// A check box row of the job state filter dialog; Selected is its checked state.
	/// </summary>
	public class HandledCheckBoxElement : Element
	{
		public HandledCheckBoxElement(string caption, bool selected) : base(caption)
		{
			Selected = selected;
		}

		public bool Selected { get; set; }
	}
}

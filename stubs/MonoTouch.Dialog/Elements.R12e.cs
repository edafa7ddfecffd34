// Stand-in for MonoTouch.Dialog: what the iPhone add-job form (002 AddJobIPhoneViewController) builds: entry
// elements with a keyboard type, date and time elements, a root's summary and its section of radio choices
// rebuilt from the session's code lists. Elements keep their values; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UIKit;

namespace MonoTouch.Dialog
{
	public partial class EntryElement
	{
		public EntryElement(string caption, string placeholder, string value, bool isPassword, bool becomeResponder) : this(caption, placeholder, value)
		{
			IsPassword = isPassword;
			BecomeResponder = becomeResponder;
		}

		public bool IsPassword { get; set; }
		public bool BecomeResponder { get; set; }
		public UIKeyboardType KeyboardType { get; set; }
	}

	public partial class Section
	{
		public IList<Element> Elements => elements;

		public void Clear() => elements.Clear();
	}

	public partial class Element
	{
		/// <summary>For a root element, which keeps its own caption.</summary>
		protected Element() { }
	}

	/// <summary>A root is itself an element: a row of its parent's section that opens its own sections.</summary>
	public partial class RootElement : Element
	{
		/// <summary>The root's first section; a root without one gets an empty one.</summary>
		public Section Section
		{
			get
			{
				if (Sections.Count == 0)
					Add(new Section());
				return Sections.First();
			}
		}

		/// <summary>The text shown beside the caption.</summary>
		public Func<string> Summary { get; set; }
	}

	public partial class DateElement : Element
	{
		public DateElement(string caption, DateTime date) : base(caption) { DateValue = date; }
		public DateTime DateValue { get; set; }
	}

	public partial class TimeElement : DateElement
	{
		public TimeElement(string caption, DateTime time) : base(caption, time) { }
	}
}

namespace MonoTouch.Dialog
{
	// What the bin content editor (002 ContentItemEditorViewController) builds and calls.
	public partial class RootElement
	{
		public RootElement(string caption, Section section) : this(caption) { Add(section); }

		/// <summary>Loose elements join the root as one more section.</summary>
		public void Add(IEnumerable<Element> elements)
		{
			var section = new Section();
			section.AddAll(elements);
			Add(section);
		}
	}

	public partial class DialogViewController
	{
		public bool Autoresize { get; set; }

		public void ReloadData() => TableView.ReloadData();
	}
}

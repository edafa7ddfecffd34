// Stand-in for MonoTouch.Dialog: what the bin record editor (002 BinSerialTracking) builds: a root with a
// radio group, radio elements (a tap selects one in its root and raises Tapped), an entry element whose value
// raises Changed when it changes, and sections made empty or filled at once. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using UIKit;

namespace MonoTouch.Dialog
{
	public partial class Group
	{
		public Group(string key) { Key = key; }
		public string Key { get; set; }
	}

	public partial class RadioGroup : Group
	{
		public RadioGroup(int selected) : base(null) { Selected = selected; }
		public int Selected { get; set; }
	}

	public partial class RootElement
	{
		public RootElement(string caption, Group group) : this(caption) { Group = group; }
		public Group Group { get; set; }

		/// <summary>The index of the selected radio element among the root's radio elements.</summary>
		public int RadioSelected
		{
			get => ((RadioGroup)Group).Selected;
			set => ((RadioGroup)Group).Selected = value;
		}
	}

	public partial class Section
	{
		public Section() { }

		public void AddAll(IEnumerable<Element> elements)
		{
			foreach (var e in elements)
				Add(e);
		}
	}

	public partial class RadioElement : Element
	{
		public RadioElement(string caption) : base(caption) { }

		public event Action Tapped;

		/// <summary>A tap on the element's row: it becomes the root's selected radio element, then Tapped is raised.</summary>
		public void Selected(DialogViewController dvc, UITableView tableView, NSIndexPath path)
		{
			var radios = dvc.Root.SelectMany(s => s).OfType<RadioElement>().ToList();
			dvc.Root.RadioSelected = radios.IndexOf(this);
			Tapped?.Invoke();
		}
	}

	public partial class EntryElement : Element
	{
		string value;

		public EntryElement(string caption, string placeholder, string value) : base(caption)
		{
			Placeholder = placeholder;
			this.value = value;
		}

		public string Placeholder { get; set; }

		/// <summary>What is typed in the field; a change raises Changed.</summary>
		public string Value
		{
			get => value;
			set
			{
				if (this.value == value) return;
				this.value = value;
				Changed?.Invoke(this, EventArgs.Empty);
			}
		}

		public event EventHandler Changed;
	}
}

// Stand-in for MonoTouch.Dialog: the form elements the screens build: roots holding sections, sections, entry,
// radio, date and time elements and a view as an element. Elements keep their values and sections; a radio tap
// selects it in its root and raises Tapped, an entry raises Changed when its value changes. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using UIKit;

namespace MonoTouch.Dialog
{
	public partial class Section : IEnumerable<Element>
	{
		readonly List<Element> elements = new List<Element>();

		public void Add(Element element) => elements.Add(element);
		public IEnumerator<Element> GetEnumerator() => elements.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public partial class Section
	{
		public Section(string caption) { Caption = caption; }
		public string Caption { get; set; }
		public UIView HeaderView { get; set; }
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

	public partial class Section
	{
		public IList<Element> Elements => elements;

		public void Clear() => elements.Clear();
	}

	public partial class Section
	{
		public void Add(UIView view) => Add(new UIViewElement(null, view, false));
	}

	public partial class RootElement : IEnumerable<Section>
	{
		public IEnumerator<Section> GetEnumerator() => Sections.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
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

	public partial class RootElement
	{
		readonly List<Section> sections = new List<Section>();

		public RootElement(string caption) { Caption = caption; }
		public string Caption { get; set; }
		public bool UnevenRows { get; set; }
		public IReadOnlyList<Section> Sections => sections;

		public void Add(Section section) => sections.Add(section);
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

	// What the bin content editor (WasteOnBoard ContentItemEditorViewController) builds and calls.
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

	public partial class Element
	{
		public Element(string caption) { Caption = caption; }
		public string Caption { get; set; }
	}

	public partial class Element
	{
		/// <summary>For a root element, which keeps its own caption.</summary>
		protected Element() { }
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

	public partial class UIViewElement : Element
	{
		public UIViewElement(string caption, UIView view, bool transparent) : base(caption)
		{
			View = view;
			Transparent = transparent;
		}

		public UIView View { get; }
		public bool Transparent { get; }
	}
}

// Stand-in for MonoTouch.Dialog: the form elements the app's card detail screen builds (002): a root element
// holding sections, a section with its header view, and the table controller that shows a root.
// Elements keep their values and sections; nothing is drawn.
using System.Collections.Generic;
using UIKit;

namespace MonoTouch.Dialog
{
	public partial class Section
	{
		public Section(string caption) { Caption = caption; }
		public string Caption { get; set; }
		public UIView HeaderView { get; set; }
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

	public partial class DialogViewController : UITableViewController
	{
		public DialogViewController(RootElement root) { Root = root; }
		public RootElement Root { get; set; }
	}
}

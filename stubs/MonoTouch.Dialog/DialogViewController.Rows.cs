// Stand-in for MonoTouch.Dialog: the rows a dialog shows, a row an element of the root's sections, so that the screen
// (the iOS stand-in's console) shows them and takes typing and touches: an entry is a text field (named by its caption)
// that keeps what is typed, a date a date picker, a root (a list of choices) a row with its summary that opens its
// choices, a radio element a row that is chosen (and closes the choices), a view element its view. Nothing is drawn.
using System;
using System.Linq;
using Foundation;
using UIKit;

namespace MonoTouch.Dialog
{
	public partial class DialogViewController
	{
		public override void ViewDidLoad()
		{
			base.ViewDidLoad();
			TableView.Source = new ElementSource(this);
		}

		sealed class ElementSource : UITableViewSource
		{
			readonly DialogViewController dvc;

			public ElementSource(DialogViewController dvc) { this.dvc = dvc; }

			Element At(NSIndexPath path) => dvc.Root.Sections[(int)path.Section].Elements[(int)path.Row];

			public override nint NumberOfSections(UITableView tableView) => dvc.Root == null ? 0 : dvc.Root.Sections.Count;
			public override nint RowsInSection(UITableView tableview, nint section) => dvc.Root.Sections[(int)section].Elements.Count;
			public override string TitleForHeader(UITableView tableView, nint section) => string.IsNullOrEmpty(dvc.Root.Sections[(int)section].Caption) ? null : dvc.Root.Sections[(int)section].Caption;

			public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
			{
				var element = At(indexPath);
				if (element is UIViewElement viewElement && viewElement.View is UITableViewCell own)
					return own;
				var cell = new UITableViewCell(UITableViewCellStyle.Value1, "element");
				switch (element) {
				case UIViewElement view:
					cell.ContentView.AddSubview(view.View);
					break;
				case EntryElement entry:
					var field = new UITextField { Placeholder = entry.Caption, Text = entry.Value };
					field.EditingChanged += (sender, e) => entry.Value = field.Text;
					cell.ContentView.AddSubview(field);
					break;
				case DateElement date:
					var picker = new UIDatePicker { Date = (NSDate)date.DateValue, Mode = element is TimeElement ? UIDatePickerMode.Time : UIDatePickerMode.Date, AccessibilityIdentifier = date.Caption };
					picker.ValueChanged += (sender, e) => date.DateValue = ((DateTime)picker.Date).ToLocalTime();
					cell.TextLabel.Text = date.Caption;
					cell.ContentView.AddSubview(picker);
					break;
				case RootElement root:
					cell.TextLabel.Text = root.Caption;
					var radios = root.SelectMany(s => s).OfType<RadioElement>().ToList();
					var selected = root.Group is RadioGroup group && group.Selected >= 0 && group.Selected < radios.Count ? radios[group.Selected].Caption : null;
					cell.DetailTextLabel.Text = root.Summary != null ? root.Summary() : selected;
					break;
				case RadioElement radio:
					cell.TextLabel.Text = radio.Caption;
					var radiosHere = dvc.Root.SelectMany(s => s).OfType<RadioElement>().ToList();
					cell.DetailTextLabel.Text = dvc.Root.Group is RadioGroup mine && radiosHere.IndexOf(radio) == mine.Selected ? "(chosen)" : null;
					break;
				default:
					cell.TextLabel.Text = element.Caption;
					break;
				}
				return cell;
			}

			public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
			{
				switch (At(indexPath)) {
				case RootElement root:
					dvc.NavigationController?.PushViewController(new DialogViewController(root), true);
					break;
				case RadioElement radio:
					radio.Selected(dvc, tableView, indexPath);
					dvc.NavigationController?.PopViewController(true);
					break;
				}
			}
		}
	}
}

using System;
using Foundation;
using UIKit;

namespace WasteOnBoard.Map
{
	public partial class MapSettingsViewController
	{
		/// <summary>
		/// The rows of the settings table: the map modes, the GPS trail rows and one switch row per
		/// switch of the tip sites; depots and fuel stops have no rows of their own.
		/// </summary>
		private partial class TableViewDataSource
		{
			public override nint NumberOfSections (UITableView tableView)
			{
				return SectionManager.Count;
			}

			public override string TitleForHeader (UITableView tableView, nint section)
			{
				return SectionManager[(int) section].ToString ();
			}

			public override nint RowsInSection (UITableView tableview, nint section)
			{
				switch (SectionManager[(int) section])
				{
				case Sections.MapMode:
					return Enum.GetValues (typeof (MapSettings.MapMode)).Length;
				case Sections.MyGpsTrails:
					return (int) MyGpsTrackRows.RowCount;
				case Sections.TipSites:
					return _switchButtons.Length;
				default:
					return 0;
				}
			}

			public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
			{
				var cell = new UITableViewCell (UITableViewCellStyle.Default, null);
				switch (SectionManager[(int) indexPath.Section])
				{
				case Sections.MapMode:
					cell.TextLabel.Text = ((MapSettings.MapMode) indexPath.Row).ToString ();
					break;
				case Sections.MyGpsTrails:
					cell.TextLabel.Text = ((MyGpsTrackRows) indexPath.Row).ToString ();
					break;
				case Sections.TipSites:
					cell.AccessoryView = _switchButtons[GetSwitchButtonIndex (indexPath.Row)];
					break;
				}
				return cell;
			}
		}
	}
}

using System;
using Foundation;
using UIKit;

namespace WasteOnBoard.Map
{
	public partial class MapSettingsViewController
	{
		/// <summary>
		/// The rows of the settings table: the map modes, the GPS trail rows, and one switch row each
		/// for the tip sites, depots and fuel stops.
		/// </summary>
		private partial class TableViewDataSource
		{
			public override nint NumberOfSections (UITableView tableView)
			{
				return SectionManager.Count;
			}

			/// <summary>
			/// The texts of the sections and of the GPS trail rows, in the order of their enums.
			/// </summary>
			static readonly string[] SectionTitles = { "Map mode", "My GPS trails", "Tip sites", "Depots", "Fuel stops" };
			static readonly string[] GpsTrackRowTitles = { "Recording", "History", "More history" };

			public override string TitleForHeader (UITableView tableView, nint section)
			{
				return TextConstants.GetText (SectionTitles[(int) SectionManager[(int) section]]);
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
				case Sections.Depots:
				case Sections.FuelStops:
					return 1;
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
					cell.TextLabel.Text = TextConstants.GetText (((MapSettings.MapMode) indexPath.Row).ToString ());
					break;
				case Sections.MyGpsTrails:
					cell.TextLabel.Text = TextConstants.GetText (GpsTrackRowTitles[indexPath.Row]);
					break;
				case Sections.TipSites:
					cell.TextLabel.Text = TextConstants.GetText ("Show tip sites");
					cell.AccessoryView = _switchButtons[GetSwitchButtonIndex (indexPath.Row)];
					break;
				case Sections.Depots:
					cell.TextLabel.Text = TextConstants.GetText ("Show depots");
					cell.AccessoryView = _switchButtons[GetSwitchButtonIndex (DepotsSwitch)];
					break;
				case Sections.FuelStops:
					cell.TextLabel.Text = TextConstants.GetText ("Show fuel stops");
					cell.AccessoryView = _switchButtons[GetSwitchButtonIndex (FuelStopsSwitch)];
					break;
				}
				return cell;
			}
		}
	}
}

/*
 * Table screen that edits a MapSettings object and opens GPS track lists. Settings and Session
 * must be set before the view loads: ViewDidLoad builds TableViewDataSource, which copies the
 * settings at construction. Selecting a row sets the map mode, flips one of three show/hide
 * switches, or chooses the live recording or a stored track from a pushed TrackListViewController;
 * each change goes through MapSettings, whose Updated event reports it. The optional Cancel and
 * Done buttons only raise Cancelled and Done.
 */
using System;

using Foundation;
using UIKit;

using Dalvaria.WasteOnBoard.Model;

using WasteOnBoard.GpsTrack;


namespace WasteOnBoard.Map
{
	[Foundation.Register("MapSettingsViewController")]
	public partial class MapSettingsViewController : UIKit.UIViewController
	{
		private const string ViewName = "MapSetting";

		/// <summary>
		/// Read once by TableViewDataSource's constructor; setting Settings later does not reach a
		/// table already built.
		/// </summary>
		MapSettings _settingsData;
		TableViewDataSource _dataSource;

		public MapSettingsViewController ()
		: base(ViewName, null)
		{
		}

		public MapSettings Settings
		{
			set
			{
				_settingsData = value;
			}
		}

		Dalvaria.WasteOnBoard.Model.Session _session;

		public Dalvaria.WasteOnBoard.Model.Session Session
		{
			set
			{
				_session = value;
			}
		}

		public bool ShowCancelButton { get; set; }

		public bool ShowDoneButton { get; set; }

		public event EventHandler Done;
		public event EventHandler Cancelled;
		
		#region Public methods

		public override void ViewDidAppear (bool animated)
		{
			base.ViewDidAppear (animated);
		}

		#endregion
		
		#region View lifecycle
		

		public override void ViewDidLoad ()
		{
			// Needs the controller to sit in a navigation controller, which the track lists are
			// also pushed on.
			NavigationController.Title = "Map Settings";

			// ShowCancelButton and ShowDoneButton are read only here, so they must be set before
			// the view loads.
			if (ShowCancelButton)
			{
				var selectSitesButton = new UIBarButtonItem(
					UIBarButtonSystemItem.Cancel, (sender, args) =>
					{
						if (Cancelled != null)
						{
							Cancelled(this, EventArgs.Empty);
						}
					} );

				NavigationItem.SetLeftBarButtonItem(selectSitesButton, true);
			}

			if (ShowDoneButton)
			{
				var selectSitesButton = new UIBarButtonItem("Done", UIBarButtonItemStyle.Plain, (sender, args) =>
					{
						if (Done != null)
						{
							Done(this, EventArgs.Empty);
						}
					} );

				NavigationItem.SetRightBarButtonItem(selectSitesButton, true);
			}

			_dataSource = new TableViewDataSource(this);

			tableView.DataSource = _dataSource;
			// One UITableViewSource serves as both data source and delegate, so RowSelected
			// arrives on it.
			tableView.Delegate = _dataSource;
			 
			tableView.ReloadData();
		}

		public override void ViewDidUnload ()
		{
			// Release any retained subviews of the main view.
			base.ViewDidUnload ();
			ReleaseDesignerOutlets();
		}
		#endregion

		[Outlet]
		UIKit.UITableView tableView { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (tableView != null) {
				tableView.Dispose ();
				tableView = null;
			}
		}

		private partial class TableViewDataSource : UITableViewSource
		{
			/// <summary>
			/// Shared by all instances and filled once by the static constructor; it maps a section
			/// number to a Sections value.
			/// </summary>
			static readonly Dalvaria.WasteOnBoard.UILib.SectionManager<Sections> SectionManager = new Dalvaria.WasteOnBoard.UILib.SectionManager<Sections>();
			readonly MapSettingsViewController _controller;
			readonly MapSettings _data;
			static readonly int SectionHeaderHeight = 32;
			/// <summary>
			/// Holds three switches: tip sites, depots and fuel stops (see GetSwitchButtonIndex).
			/// </summary>
			readonly UISwitch[] _switchButtons;

			enum Sections
			{
				MapMode,
				MyGpsTrails = 1,
				TipSites = 2,
				Depots = 3,
				FuelStops = 4,
			}

			/// <summary>
			/// The table's sections in the order of the Sections values.
			/// </summary>
			static TableViewDataSource ()
			{
				// Enum.GetValues yields the values in ascending order, so section 0 is MapMode and
				// section 4 FuelStops.
				foreach (Sections section in Enum.GetValues (typeof (Sections)))
					SectionManager.Add (section);
			}

			internal TableViewDataSource (MapSettingsViewController controller)
			{
				_controller = controller;
				_data = controller._settingsData;
				// Index 0 is the tip-sites switch, DepotsSwitch and FuelStopsSwitch the others;
				// slots stay null until GetSwitchButtonIndex fills them.
				_switchButtons = new UISwitch[3];
			}

			#region Override Methods

			public override void CommitEditingStyle (UITableView tableView, UITableViewCellEditingStyle editingStyle, NSIndexPath indexPath)
			{

			}

			public override void AccessoryButtonTapped (UITableView tableView, NSIndexPath indexPath)
			{
				// The row number indexes the session's route-only tip sites.
				var tipSite = _controller._session.GetRouteOnlyTipSites[(int) indexPath.Row];

				StartNavigateApp(tipSite);
			}

			private void StartNavigateApp(TipSite tipSite)
			{

			}

			public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
			{
				var sectionIndex = SectionManager[(int) indexPath.Section];
				switch (sectionIndex)
				{

				case Sections.MapMode:
					{
						// The row becomes the mode: row 2 gives Hybrid, and Mode raises Updated
						// only if it changes.
						var mode = ((MapSettings.MapMode) (indexPath.Row));
						_data.Mode = mode;

						UaTrackingCommmunity.TrackScreen("Map Settings - map - select map mode : " + Enum.GetName(typeof(MapSettings.MapMode), mode), tableView); 
					}
					break;

				case Sections.TipSites:
					{
						// The row is the switch index; row 0 is the tip-sites switch.
						var switchIndex = GetSwitchButtonIndex(indexPath.Row);
						// A switch set in code sends no ValueChanged, so ApplySwitch is called
						// here to copy the new state into the settings.
						_switchButtons[switchIndex].SetState(!_switchButtons[switchIndex].On, true);
						ApplySwitch(switchIndex);
					}
					break;
				case Sections.FuelStops:
					{
						// This section always uses the fuel-stop switch, whatever row was tapped.
						var switchIndex = GetSwitchButtonIndex(FuelStopsSwitch);
						_switchButtons[switchIndex].SetState(!_switchButtons[switchIndex].On, true);
						ApplySwitch(switchIndex);
					}
					break;

				case Sections.Depots:
					{
						var switchIndex = GetSwitchButtonIndex(DepotsSwitch);
						_switchButtons[switchIndex].SetState(!_switchButtons[switchIndex].On, true);
						ApplySwitch(switchIndex);
					}
					break;
				case Sections.MyGpsTrails:
					{

						switch ((MyGpsTrackRows) (indexPath.Row))
						{
						case MyGpsTrackRows.Recording:
							// The live recording is shown, so the stored track id is cleared.
							_data.ShowMyGpsTrack = true;
							_data.MyGpsTrackRecordingSelected = true;
							_data.MyGpsTrackSelectedId = string.Empty;
							break;
						case MyGpsTrackRows.History:
							{
								// The list is loaded before TrackInfoList is read, so the count
								// below reflects this load.
								Device.GpsTrackManager.LoadTrackList();
								var gpsTrack = Device.GpsTrackManager.TrackInfoList;
								var list = new TrackListViewController(_controller._session);

								// The track list opens with the currently shown stored track
								// marked.
								list.SetTrackAsSelected(_data.MyGpsTrackSelectedId);

								// Picking a track shows it in place of the recording; its id is
								// what the settings keep.
								list.SelectedTrackChanged += (a, c) =>
									{
										_data.ShowMyGpsTrack = true;
										_data.MyGpsTrackRecordingSelected = false;
										_data.MyGpsTrackSelectedId = list.SelectedTrack.Id;

										UaTrackingCommmunity.TrackScreen("Map Settings - New GPS Tracks - Show Tracks : " + list.SelectedTrack.Id, tableView);
									};

								// With no tracks nothing is pushed and the tap only reloads the
								// table.
								if (gpsTrack.Count != 0)
								{
									_controller.NavigationController.PushViewController(list, true);
								}
							}
							break;
						case MyGpsTrackRows.MoreHistory:
							{
								// As for History, but the list is loaded with the argument true
								// and a different screen name is tracked.
								Device.GpsTrackManager.LoadTrackList(true);
								var gpsTrack = Device.GpsTrackManager.TrackInfoList;
								var list = new TrackListViewController(_controller._session);

								list.SetTrackAsSelected(_data.MyGpsTrackSelectedId);

								list.SelectedTrackChanged += (a, c) =>
									{
										_data.ShowMyGpsTrack = true;
										_data.MyGpsTrackRecordingSelected = false;
										_data.MyGpsTrackSelectedId = list.SelectedTrack.Id;

										UaTrackingCommmunity.TrackScreen("Map Settings - New GPS Tracks - Show Tracks (More) : " + list.SelectedTrack.Id, tableView);
									};
								
								if (gpsTrack.Count != 0)
								{
									_controller.NavigationController.PushViewController(list, true);
								}
							}
							break;
						default:
							// RowCount and any higher row are not rows and throw.
							throw new ArgumentOutOfRangeException();
						}
						
					}
					break;

				default:
					throw new ArgumentOutOfRangeException();
				}

				// Reloaded after each handled row so the cells show the new state.
				tableView.ReloadData();
			}

			#endregion

			/// <summary>
			/// The switches that show or hide a kind on the map: tip sites (the tip-site row), depots
			/// and fuel stops. Each is made when its row first asks for it, in the state the settings
			/// hold.
			/// </summary>
			int GetSwitchButtonIndex (nint row)
			{
				// Valid rows are 0 to 2; a higher one falls outside the three-switch array and
				// throws.
				var index = (int) row;
				if (_switchButtons[index] == null) {
					_switchButtons[index] = new UISwitch ();
					// A new switch starts from the setting it controls: index 1 depots, 2 fuel
					// stops, any other tip sites.
					_switchButtons[index].On = index == DepotsSwitch ? _data.ShowDepots : index == FuelStopsSwitch ? _data.ShowFuelStops : _data.ShowTipSites;
					// The lambda keeps its own index, so a flip by the user updates the matching
					// setting.
					_switchButtons[index].ValueChanged += (sender, e) => ApplySwitch (index);
				}
				return index;
			}

			const int DepotsSwitch = 1;
			const int FuelStopsSwitch = 2;

			/// <summary>
			/// The map settings take the switch's state.
			/// </summary>
			void ApplySwitch (int index)
			{
				var on = _switchButtons[index].On;
				if (index == DepotsSwitch)
					_data.ShowDepots = on;
				else if (index == FuelStopsSwitch)
					_data.ShowFuelStops = on;
				else
					_data.ShowTipSites = on;
			}

			enum MyGpsTrackRows
			{
				Recording,
				History,
				MoreHistory,
				/// <summary>
				/// The number of track rows, not a row itself.
				/// </summary>
				RowCount
			}
		}
	}
}

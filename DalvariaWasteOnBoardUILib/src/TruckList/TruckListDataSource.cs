/*
 * Feeds a UITableView from a list of truck groups and passes row actions on as events. GetCell
 * fills each cell. WillDisplay fills it again and wires the cell's detail and GPS trail buttons
 * back to this source. HighlightRow is raised when a row is displayed or selected. ShowRowDetail
 * is raised from the detail button or the accessory tap. The GPS trail button asks the truck
 * itself to load its trail for the server's current date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UIKit;
using Foundation;
using Dalvaria.WasteOnBoard.Model.Fleet;

namespace Dalvaria.WasteOnBoard.UILib.TruckList
{
	public partial class TruckListDataSource : UITableViewSource
	{
		private List<TruckGroup> m_trucksInGroups;
		private bool m_enableFilter;
		public Predicate<Truck> Filter = null;
		private bool m_showLoadGpsButton;
		private bool m_showDetailButton;

		public TruckListDataSource(List<TruckGroup> trucksInGroups)
		{
			m_trucksInGroups = trucksInGroups;
			m_showLoadGpsButton = true;
			m_showDetailButton = true;
		}

		
		/// <summary>
		/// Only swaps the reference. The table keeps its old index paths until it is reloaded,
		/// which is why the row handlers below check bounds first.
		/// </summary>
		public List<TruckGroup> TrucksInGroups
		{
			set
			{
				m_trucksInGroups = value;
			}
		}

		
		public bool EnableFilter
		{
			set
			{
				m_enableFilter = value;
			}
		}

		public bool ShowLoadGpsButton
		{
			set
			{
				m_showLoadGpsButton = value;
			}
		}

		public bool ShowDetailButton
		{
			set
			{
				m_showDetailButton = value;
			}
		}

		/// <summary>The truck of the last selected row.</summary>
		public Truck SelectedItem { get; set; }

		public event EventHandler<RowEventArgs> HighlightRow;
		public event EventHandler<RowEventArgs> ShowRowDetail;

		/// <summary>
		/// Without any subscriber nothing is raised. Each call builds fresh event data around the
		/// given truck.
		/// </summary>
		private void OnHighlightRow(Truck data)
		{
			if(HighlightRow!=null)
				HighlightRow(this, new RowEventArgs(data));
		}
		
		private void OnShowDetail(Truck data)
		{
			if(ShowRowDetail!=null)
				ShowRowDetail(this, new RowEventArgs(data));
		}

		void HandleLoadGpsTrailClicked (object sender, EventArgs e)
		{
			// The sender is expected to be a Truck. Any other sender is ignored.
			var truck = sender as Truck;
			
			if(truck!=null)
			{
				truck.GetGpsTrail(Server.Instance.CurrDate);
			}
		}

		/// <summary>
		/// Does the same as an accessory tap, but is reached through the cell's data view. A sender
		/// that is not a Truck is dropped silently.
		/// </summary>
		void HandleShowDetailClicked (object sender, EventArgs e)
		{
			var truck = sender as Truck;
			
			if(truck!=null)
			{
				OnShowDetail(truck);
			}
		}
		
		#region UITableViewSource

		/// <summary>
		/// A section a group, headed by its caption; a row a truck of the group.
		/// </summary>
		public override nint NumberOfSections(UITableView tableView)
		{
			return m_trucksInGroups.Count;
		}

		public override nint RowsInSection(UITableView tableView, nint section)
		{
			// Unlike the handlers below, this has no bounds check. It relies on the table asking
			// only for sections below the count from NumberOfSections.
			return m_trucksInGroups[(int)section].Trucks.Count;
		}

		public override string TitleForHeader(UITableView tableView, nint section)
		{
			return m_trucksInGroups[(int)section].Caption;
		}

		public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
		{
			// A reused cell of another type, or no reusable cell at all, leads to a new
			// TruckItemTableViewCell.
			var cell = tableView.DequeueReusableCell(TruckItemTableViewCell.ReusableId) as TruckItemTableViewCell ?? new TruckItemTableViewCell();
			cell.UpdateCell(m_trucksInGroups[(int)indexPath.Section].Trucks[(int)indexPath.Row]);
			return cell;
		}

		public override void WillDisplay(UITableView tableView, UITableViewCell cell, NSIndexPath indexPath)
		{
			// Guards against index paths that refer to a list that has since been replaced or
			// shrunk.
			if(indexPath.Section >= m_trucksInGroups.Count || indexPath.Row >= m_trucksInGroups[(int)indexPath.Section].Trucks.Count)
			{
				Console.Error.WriteLine("Index out of range!");
				return;
			}

			var data = m_trucksInGroups[(int)indexPath.Section].Trucks[(int)indexPath.Row];
			// This hard cast throws for any other cell type. GetCell only hands out
			// TruckItemTableViewCell.
			var cellDataview = (TruckItemTableViewCell)cell;
			cellDataview.UpdateCell(data);
			if(cellDataview.DataView!=null){
				// Remove before adding, so that displaying a reused cell again does not attach the
				// handlers twice.
				cellDataview.DataView.ShowDetailClicked -= HandleShowDetailClicked;
				cellDataview.DataView.LoadGpsTrailClicked -= HandleLoadGpsTrailClicked;
				cellDataview.DataView.ShowDetailClicked += HandleShowDetailClicked;
				cellDataview.DataView.LoadGpsTrailClicked += HandleLoadGpsTrailClicked;
			}
			OnHighlightRow(data);
		}
		
		
		public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
		{
			if(indexPath.Section >= m_trucksInGroups.Count || indexPath.Row >= m_trucksInGroups[(int)indexPath.Section].Trucks.Count)
			{
				Console.Error.WriteLine("Index out of range!");
				return;
			}
			
			// Stays set after deselection and is only replaced by the next selection. Listeners
			// get the same HighlightRow event as for display, so they can read SelectedItem to
			// tell the two apart.
			SelectedItem = m_trucksInGroups[(int)indexPath.Section].Trucks[(int)indexPath.Row];
			OnHighlightRow(SelectedItem);
		}

		public override void AccessoryButtonTapped(UITableView tableView, NSIndexPath indexPath)
		{
			if(indexPath.Section >= m_trucksInGroups.Count || indexPath.Row >= m_trucksInGroups[(int)indexPath.Section].Trucks.Count)
			{
				Console.Error.WriteLine("Index out of range!");
				return;
			}
			
			var data = m_trucksInGroups[(int)indexPath.Section].Trucks[(int)indexPath.Row];			
			OnShowDetail(data);
		}
		#endregion
	}
}

/*
 * Groups the session's tracks into four table sections. ReloadData rebuilds them from
 * Device.GpsRecorder and Device.GpsTrackManager on each call; the session argument only decides
 * whether it runs. RowSelected sets SelectedTrack and raises SelectedTrackChanged.
 * SetTrackAsSelected and RowOf let the controller find a track again by id after a reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.GpsTrack
{
	public class TrackListViewSource : UITableViewSource
	{
		/// <summary>
		/// The enum order matches SectionHeaders and the order lists are added in ReloadData.
		/// </summary>
		enum Sections
		{
			Recording = 0,
			ThisMonth = 1,
			LastMonth = 2,
			Earlier = 3,
			
			SectionCount
		} 
		
		static string[] SectionHeaders = new string[] {"Recording", "This Month", "Last Month", "Earlier"};
		
		/// <summary>
		/// Null until the first ReloadData with a session; RowsInSection, RowOf and
		/// SetTrackAsSelected give empty results until then.
		/// </summary>
		List<List<TrackInfo>> m_sections;
		TrackInfo m_selectedTrack;
		
		public TrackListViewSource ()
		{
		}

		public void ReloadData(Session session)
		{
			// A null session keeps the previous sections unchanged.
			if (session != null)
			{
				// Half-open month ranges, so each end date lands in exactly one section. Example,
				// on the 15th of month M: this month is from the 1st of M, last month from the 1st
				// of M-1 up to the 1st of M, and earlier is before the 1st of M-1. In January,
				// AddMonths(-1) gives December of the year before.
				DateTime now = DateTime.Now;
				DateTime thisMonthBegin = new DateTime(now.Year, now.Month, 1);
				DateTime lastMonthBegin = thisMonthBegin.AddMonths(-1);
				DateTime lastMonthEnd = thisMonthBegin;
				DateTime earlierMonthEnd = lastMonthBegin;
				
				List<TrackInfo> recordingTrackList = new List<TrackInfo>();
				List<TrackInfo> thisMonthTrackList = new List<TrackInfo>();
				List<TrackInfo> lastMonthTrackList = new List<TrackInfo>();
				List<TrackInfo> earlierMonthTrackList = new List<TrackInfo>();
				
				// The recording track is listed alone in section 0 and kept out of the others
				// through Contains, which compares by TrackInfo's equality.
				if (Device.GpsRecorder.IsRecording)
					recordingTrackList.Add(Device.GpsRecorder.Track.Info);

				thisMonthTrackList.AddRange(Device.GpsTrackManager.TrackInfoList.Where(x => !recordingTrackList.Contains(x)).Where(x => x.EndTime.Date >= thisMonthBegin));
				// Newest end date first; tracks ending the same day keep their manager order
				// because LINQ ordering is stable.
				thisMonthTrackList = thisMonthTrackList.OrderByDescending(x => x.EndTime.Date).ToList();
				
				lastMonthTrackList.AddRange(Device.GpsTrackManager.TrackInfoList.Where(x => !recordingTrackList.Contains(x)).Where(x => x.EndTime.Date >= lastMonthBegin && x.EndTime.Date < lastMonthEnd));
				lastMonthTrackList = lastMonthTrackList.OrderByDescending(x => x.EndTime.Date).ToList();

				earlierMonthTrackList.AddRange(Device.GpsTrackManager.TrackInfoList.Where(x => !recordingTrackList.Contains(x)).Where(x => x.EndTime.Date < earlierMonthEnd));
				earlierMonthTrackList = earlierMonthTrackList.OrderByDescending(x => x.EndTime.Date).ToList();
				
				var sections = new List<List<TrackInfo>>();
				sections.Add (recordingTrackList);
				sections.Add (thisMonthTrackList);
				sections.Add (lastMonthTrackList);
				sections.Add (earlierMonthTrackList);
				
				this.m_sections = sections;
			}
		}

		#region Rows

		public override nint NumberOfSections (UITableView tableView)
		{
			return (int)Sections.SectionCount;
		}

		public override string TitleForHeader (UITableView tableView, nint section)
		{
			// Header text comes from the array by section index.
			return SectionHeaders[section];
		}

		public override nint RowsInSection (UITableView tableview, nint section)
		{
			// With no sections loaded the table shows zero rows.
			return this.m_sections == null ? 0 : this.m_sections[(int)section].Count;
		}

		public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
		{
			// Reuses a cell by the id TrackTableViewCell defines, else creates one.
			var cell = tableView.DequeueReusableCell (TrackTableViewCell.ReusableId) as TrackTableViewCell ?? new TrackTableViewCell (TrackTableViewCell.ReusableId);
			cell.UpdateCell (this.m_sections[(int)indexPath.Section][(int)indexPath.Row]);
			return cell;
		}

		#endregion

		#region Row selection

		public TrackInfo SelectedTrack
		{
			get {
				return m_selectedTrack;
			}
			private set {
				m_selectedTrack = value;
				if (this.SelectedTrackChanged != null)
					this.SelectedTrackChanged (this, EventArgs.Empty);
			}
		}
		
		public event EventHandler SelectedTrackChanged;

		/// <summary>
		/// Marks the listed track with this id as selected, without raising SelectedTrackChanged.
		/// </summary>
		public void SetTrackAsSelected(string trackId)
		{
			// Searches all sections in order and takes the first id match; an unknown id, or no
			// sections, clears the selection. The field is set directly, so no event is raised.
			this.m_selectedTrack = this.m_sections == null ? null : this.m_sections.SelectMany(x => x).FirstOrDefault(x => x.Id == trackId);
		}
		
		/// <summary>
		/// The row of the track with this id in the section, -1 when it is not listed there.
		/// </summary>
		public int RowOf(int section, string trackId)
		{
			// FindIndex gives -1 when the id is not in that section.
			return this.m_sections == null ? -1 : this.m_sections[section].FindIndex(x => x.Id == trackId);
		}

		/// <summary>
		/// An index outside the loaded sections selects null, and the event is still raised.
		/// </summary>
		public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
		{
			int section = (int)indexPath.Section;
			int row = (int)indexPath.Row;
			if (this.m_sections != null && section >= 0 && section < this.m_sections.Count &&
					row >= 0 && row < this.m_sections[section].Count)
			{
				this.SelectedTrack = this.m_sections[section][row];
			} else {
				this.SelectedTrack = null;
			}
		}
		#endregion
	}
}

/*
 * Keeps the index of saved GPS tracks in Index.xml in the data folder. It loads the index lazily
 * into a list and writes it back whole. Callers load, change TrackInfoList in place, then call
 * SaveTrackList. RemoveHistoryData follows that order itself, deleting each dropped track's folder
 * before saving the shorter list.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using Dalvaria.WasteOnBoard.Model.Settings;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.GpsTrack
{
	[Serializable]
	public class TrackInfoIndex
	{
		public List<TrackInfo> TrackInfos;
	}
	public class TrackManager
	{
		const string IndexFilename = "Index.xml";

		string _dataPath;

		/// <summary>
		/// all tracks this app has
		/// </summary>
		List<TrackInfo> _trackInfoList;

		/// <summary>
		/// recorded data directory
		/// </summary>
		public TrackManager(string dataPath)
		{
			this.DataPath = dataPath;
		}

		public string DataPath
		{
			private set { _dataPath = value; }
			get { return _dataPath; }
		}

		public void LoadTrackList()
		{
			LoadTrackList(false);
		}

		/// <summary>
		/// Load track indexs
		/// </summary>
		public void LoadTrackList(bool forceReload)
		{
			// The file is read only once unless a reload is forced. Later calls keep the in-memory
			// list, including any changes not yet saved.
			if (_trackInfoList == null || forceReload)
			{
				TrackInfoIndex index = null;
				try
				{

					// LastTrackId is set by the recorder when it starts a track and emptied when
					// it stops. An entry with that Id is taken out of the loaded list below.
					var trackInfo = WobConfigFactory.Instance.GlobalSettings.LastTrackId;

					using (FileStream fs = new FileStream(System.IO.Path.Combine(_dataPath, IndexFilename), FileMode.Open, FileAccess.Read))
					{
						var xmlSerializer = new XmlSerializer(typeof(TrackInfoIndex));

						//use secondary data folder which has better crash consistency
						// (iOS only: UtilFile.iOSSetFileDataProtection turned off file protection on it; no such protection here)

						index = xmlSerializer.Deserialize(fs) as TrackInfoIndex;
					}


					if (index != null)
					{
						_trackInfoList = index.TrackInfos;
					}
					else
					{
						_trackInfoList = new List<TrackInfo>();
					}

					if (!string.IsNullOrWhiteSpace (trackInfo))
					_trackInfoList.RemoveAll (i => i.Id == trackInfo);
				}
				catch (Exception x)
				{
					Logger.Error(GetType().Name, x);
					// A missing or unreadable index file ends up here with an empty list, so
					// TrackInfoList is not null after any load.
					_trackInfoList = new List<TrackInfo>();
				}
			}
		}

		/// <summary>
		/// Save track indexs, should always call this method when modify TrackInfoList.
		/// </summary>
		public void SaveTrackList()
		{
			Directory.CreateDirectory(_dataPath);

			// FileMode.Create truncates the old index, so the file holds only the current list.
			using (FileStream fs = new FileStream(System.IO.Path.Combine(_dataPath, IndexFilename), FileMode.Create, FileAccess.Write))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(TrackInfoIndex));
				var index = new TrackInfoIndex() { TrackInfos = _trackInfoList };
				serializer.Serialize(fs, index);
			}
		}

		public List<TrackInfo> TrackInfoList
		{
			get
			{
				return _trackInfoList;
			}
		}

		public void RemoveHistoryData()
		{
			this.RemoveHistoryData(DateTime.MinValue);
		}

		public void RemoveHistoryData(DateTime olderThan)
		{
			LoadTrackList();
			// A starred track is always kept. With MinValue every other track goes. Otherwise a
			// track goes only if it has an end time earlier than olderThan. Example: with
			// olderThan at noon, an unstarred track ended at 11:00 is removed, but one with no
			// EndTime stays.
			Predicate<TrackInfo> shouldBeRemove = i => !i.Starred && (olderThan == DateTime.MinValue || i.EndTime != DateTime.MinValue && i.EndTime < olderThan);
			foreach (var track in from track in _trackInfoList where shouldBeRemove(track) select track)
			{
				// Files are deleted before the folder because DirectoryInfo.Delete() without
				// recursion needs an empty folder. A missing folder is skipped, but its entry is
				// still dropped from the list.
				DirectoryInfo di = new DirectoryInfo(track.DataPath);
				if (!di.Exists)
					continue;

				foreach (FileInfo file in di.GetFiles())
				{
					file.Delete();
				}
				di.Delete();
			}

			_trackInfoList = _trackInfoList.FindAll(track => !shouldBeRemove(track));
			SaveTrackList();
			GC.Collect();
		}

	}
}

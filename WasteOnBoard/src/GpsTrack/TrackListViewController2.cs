using System.Collections.Generic;
using System.Linq;
using Foundation;
using MonoTouch.Dialog;
using UIKit;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.GpsTrack
{
	[Register ("TrackListViewController2")]
	public class TrackListViewController2 : UIViewController
	{
		#region Constructors

		public TrackListViewController2 ()
		{
		}

		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();
			
			// Release any cached data, images, etc that aren't in use.
		}

		#endregion

		MyCardsView m_list;

		[Outlet]
		UIView placeholderForList { get; set; }

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();

			// Add list control
			m_list = new MyCardsView ();
			m_list.Frame = placeholderForList.Frame;
            m_list.BackgroundColor = Util.MyUIUtil.StandardViewBackgroundcolor;
			View.AddSubview (m_list);
		}

		/// <summary>
		/// The track being recorded now; the list shows it the next time it appears.
		/// </summary>
		public Track CurrentGpsTrack { get; set; }

		public override void ViewWillAppear (bool animated)
		{
			base.ViewWillAppear (animated);

			// Refilling is queued on the main loop so it runs after the appearance transition; the
			// list is rebuilt on every appearance.
			UIApplication.SharedApplication.BeginInvokeOnMainThread (() => {
				m_list.List.Clear ();
				// The track being recorded comes first, then the saved ones, newest first by
				// start time.
				IEnumerable<Track> tracks = from t in Track.List() orderby t.Info.StartTime descending select t;
				if (CurrentGpsTrack != null)
					tracks = new [] { CurrentGpsTrack }.Concat (tracks.Where (t => t.Info.Id != CurrentGpsTrack.Info.Id));
				foreach (var track in tracks) {
					track.AutoSave = true;
					m_list.List.Add (new TrackItem { Track = track });
				}
				m_list.UpdateView ();
			});
		}

		void ReleaseDesignerOutlets ()
		{
			if (placeholderForList != null) {
				placeholderForList.Dispose ();
				placeholderForList = null;
			}
		}
	}
}

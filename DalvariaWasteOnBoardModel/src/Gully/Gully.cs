using System.Collections.Generic;
using System.Linq;

namespace Dalvaria.WasteOnBoard.Model.Gully
{
	/// <summary>
	/// Serializable gully record, linked by optional route, order and orderline ids.
	/// </summary>
	[System.Serializable]
	public class Gully
	{
		public Gully()
		{
			Reasons = new System.Collections.Generic.List<GullyReason>();
			CustomReason = new CustomGullyReason { Reason = GullyReasonType.Other };
		}

		/// <summary>
		/// The gully of a job: on its route, order and order line (whose number it takes), at its place.
		/// </summary>
		public Gully(Job job) : this()
		{
			RouteId = job.RouteId;
			OrderId = job.Extra == null ? (int?)null : job.Extra.JobSiteUniqueId;
			OrderlineId = job.Extra == null ? (int?)null : job.Extra.JobUniqueId;
			Id = OrderlineId ?? 0;
			if (job.GeoLatitude != 0 || job.GeoLongitude != 0)
			{
				Latitude = job.GeoLatitude;
				Longitude = job.GeoLongitude;
			}
		}

		public bool IsFromBackend
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so a gully not yet judged stays apart from one judged not cleaned.
		/// </summary>
		public bool? IsCleaned
		{
			get;
			set;
		}

		public System.DateTime? ProcessTime
		{
			get;
			set;
		}

		public int Id
		{
			get;
			set;
		}

		/// <summary>
		/// Latitude and longitude are nullable, so a gully may have no position.
		/// </summary>
		public double? Latitude
		{
			get;
			set;
		}

		public double? Longitude
		{
			get;
			set;
		}

		public int? RouteId
		{
			get;
			set;
		}

		public int? OrderId
		{
			get;
			set;
		}

		public int? OrderlineId
		{
			get;
			set;
		}

		public System.Collections.Generic.List<GullyReason> Reasons
		{
			get;
			set;
		}

		/// <summary>
		/// How often each reason was given.
		/// </summary>
		public System.Collections.Generic.Dictionary<GullyReasonType, int> ReasonCounts
		{
			get { return Reasons.GroupBy(r => r.Reason).ToDictionary(g => g.Key, g => g.Count()); }
		}

		/// <summary>
		/// A car on the gully is one of its reasons.
		/// </summary>
		public bool IsCarGully
		{
			get { return Reasons.Any(r => r.Reason == GullyReasonType.CarOnGully); }
		}

		public void AddReason(GullyReasonType reason)
		{
			Reasons.Add(new GullyReason { Reason = reason, IsSelected = true });
		}

		public void RemoveReason(GullyReasonType reason)
		{
			Reasons.RemoveAll(r => r.Reason == reason);
		}

		public CustomGullyReason CustomReason
		{
			get;
		}
	}
}

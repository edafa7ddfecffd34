using System.Globalization;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// The day's figures a session holds in its own records, as shown on the statistics card.
	/// </summary>
	public class AdditionalStatsInformation
	{
		readonly Session m_session;

		public AdditionalStatsInformation(Session session)
		{
			m_session = session;
		}

		/// <summary>
		/// Shown when the session keeps both its tip and its fuel stop records.
		/// </summary>
		public bool Visible { get { return m_session.TipRecords != null && m_session.FuelStopRecords != null; } }

		public string TotalWeightTipped
		{
			get { return (m_session.Statistics == null ? 0f : m_session.Statistics.TotalWeightTipped / 1000f).ToString("00.00", CultureInfo.InvariantCulture) + " T"; }
		}

		public string FuelStops { get { return m_session.FuelStopRecords == null ? "0" : m_session.FuelStopRecords.Count.ToString(CultureInfo.InvariantCulture); } }

		public string TipVisits { get { return m_session.TipRecords == null ? "0" : m_session.TipRecords.Count.ToString(CultureInfo.InvariantCulture); } }
	}
}

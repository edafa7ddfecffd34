using System;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using Artem.Google.Net;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Util.Geocoder
{
	public class PlaceFinder
	{
		private string m_address;

		// All search results accorging to serch string and region settings
		private GeoResponse m_geoResponse;

		// Index of selected search result
		private int m_selectedResultIndex;

		// Selected serch result
		private GeoResult m_selectedResult;

		private PlaceFinderStatus m_status;

		private PlaceFinderRegion m_regionType;
		private string m_regionValue;
		private GeoBounds m_regionBounds;

		private BackgroundWorker m_worker;

		public PlaceFinder()
		{
		}

		public string Address
		{
			get { return m_address; }
		}

		public GeoResponse SearchResult
		{
			get { return m_geoResponse; }
			private set {
				m_geoResponse = value;

				var handler = SearchResultUpdated;
				if (null != handler) {
#if IOS
					ThreadMarshaller.InvokeOnMainThread(() => {
#endif
						handler(this, new EventArgs());
#if IOS
					});
#endif
				}
			}
		}

		public event EventHandler SearchResultUpdated;

		public int SelectedResultIndex
		{
			set {
				if (null == m_geoResponse || null == m_geoResponse.Results || m_geoResponse.Results.Length <= 0) {
					throw new InvalidOperationException("No results here, perform serach first");
				}

				if (value >= m_geoResponse.Results.Length) {
					throw new ArgumentOutOfRangeException("value", "Possible values [0.." + (m_geoResponse.Results.Length - 1) +
					             "], resultIndex=" + value);
				}

				m_selectedResultIndex = value;
				SelectedResult = m_geoResponse.Results[value];
			}
		}

		public GeoResult SelectedResult
		{
			get { return m_selectedResult; }
			private set {
				m_selectedResult = value;

				var handler = SelectedResultChanged;
				if (null != handler) {
#if IOS
					ThreadMarshaller.InvokeOnMainThread(() => {
#endif
						handler(this, new EventArgs());
#if IOS
					});
#endif
				}
			}
		}

		public event EventHandler SelectedResultChanged;

		public static void GetAddressComponents(GeoResult res, out string street, out string suburb, out string state, out string zip)
		{
			street = suburb = state = zip = "";

			string[] items = res.FormattedAddress.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			if (items.Length > 0) {
				street = items[0];

				if (items.Length > 2) {
					int ind2 = items[1].LastIndexOf(" ");
					if (-1 != ind2) {
						state = items[1].Substring(0, ind2).Trim();
						zip = items[1].Substring(ind2 + 1).Trim();
						suburb = items[1].Substring(0, ind2).Trim();
					} else {
						Logger.Error("ReceiptLineForm.GetAddress", new FormatException("Invalid format for google response, no blank between state and zipcode"));
					}
				}
			}
		}

		public PlaceFinderStatus Status
		{
			get { return m_status; }
			private set { m_status = value; }
		}

		public PlaceFinderRegion RegionType
		{
			set { m_regionType = value; }
		}

		public string RegionValue
		{
			set { m_regionValue = value; }
		}

		public GeoBounds RegionBounds
		{
			get { return m_regionBounds; }
		}

		public void SetRegionBounds(double northEastLat, double northEastLong, double southWestLat, double southWestLong)
		{
			GeoBounds bounds = null;
			try {
				bounds = new GeoBounds(new GeoLocation(northEastLat, northEastLong), new GeoLocation(southWestLat, southWestLong));
			} catch (Exception ex) {
				Logger.Error("PlaceFinder.SetRegionBounds", ex, ", invalid values provided, northEast:[" + northEastLat + ", " + northEastLong +
				             "] southWest[" + southWestLat + "," + southWestLong + "]");
			}

			m_regionBounds = bounds;
		}

		public void SetRegionBounds(GeoLocation northEast, GeoLocation southWest)
		{
			m_regionBounds = null;
			try {
				m_regionBounds = new GeoBounds(northEast, southWest);
			} catch (Exception ex) {
				Logger.Error("PlaceFinder.SetRegionBounds", ex, ", invalid values provided, northEast:[" + northEast + "] southWest[" + southWest +
				             "]");
			}
		}

		public event EventHandler StatusUpdated;

		public string LastErrorMessage { get; private set; }

		public void Search(string address)
		{
			m_address = address;
			DoSearchAsny(new ForwardGeoRequest(address, m_regionType == PlaceFinderRegion.Country ? "countryCode:" + m_regionValue :
				m_regionType == PlaceFinderRegion.AdministrativeArea ? "state:" + m_regionValue : null, m_regionBounds));
		}

		public void Search(double latitude, double longitude)
		{
			m_address = null;
			DoSearchAsny(new ReverseGeoRequest(latitude, longitude));
		}

		private void DoSearchAsny(GeoRequest request)
		{
			if (null != m_worker)
				m_worker.Dispose();

			m_worker = new BackgroundWorker();
			m_worker.DoWork += DoGeoRequest;
			m_worker.RunWorkerCompleted += GeoRequestCompleted;
			m_worker.RunWorkerAsync(request);
		}

		private void DoGeoRequest(object sender, DoWorkEventArgs e)
		{
			GeoRequest request = (GeoRequest)e.Argument;

			GeoClient geoClient = new GeoClient();
			geoClient.Error += delegate(Object o, Artem.Web.ErrorEventArgs errEvent) {
				LastErrorMessage = errEvent.Message;
			};
			e.Result = geoClient.GetGeoResponse(request);
		}

		private void GeoRequestCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			m_worker.Dispose();
			m_worker = null;

			if (null != e.Error) {
				LastErrorMessage = e.Error.Message;
				Status = PlaceFinderStatus.NoResult;
				SearchResult = null;
				return;
			}

			SearchResult = (GeoResponse)e.Result;

			if (0 == m_geoResponse.Count) {
				Status = PlaceFinderStatus.NoResult;
			} else if (1 == m_geoResponse.Count) {
				Status = PlaceFinderStatus.JustOneMatch;
			} else if (1 < m_geoResponse.Count) {
				Status = PlaceFinderStatus.MultipleMatches;
			} else {
				Debug.Assert(false, "Count of results hsould be greater than 0");
				Status = PlaceFinderStatus.NoResult;
			}
		}
	}
}

using System;
using System.CodeDom.Compiler;

using Foundation;
using UIKit;
using Artem.Google.Net;
using Dalvaria.WasteOnBoard.Util;
using System.ComponentModel;

namespace WasteOnBoard
{
	[Register("GeocoderView")]
	public class GeocoderView : UIViewController
	{
		#region private classes

		private class GeoResultSource : UITableViewSource
		{
			GeoResponse m_geoResponse;
			int m_selectedIndex;

			public GeoResultSource(GeoResponse response)
			{
				m_geoResponse = response;
			}

			public event EventHandler SelectedIndexChanged;
			
			public int SelectedIndex 
			{ 
				get { return m_selectedIndex; }
				private set
				{
					m_selectedIndex = value;
					if (SelectedIndexChanged != null)
					{
						SelectedIndexChanged(this, new EventArgs());
					}
				}
			}

			public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
			{
				SelectedIndex = (int)indexPath.Row;
			}

			/// <summary>
			/// A row a place found: its address and its coordinates.
			/// </summary>
			public override nint RowsInSection(UITableView tableview, nint section)
			{
				return m_geoResponse.Results.Length;
			}

			public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
			{
				var result = m_geoResponse.Results[indexPath.Row];
				var cell = tableView.DequeueReusableCell("GeoResult") ?? new UITableViewCell(UITableViewCellStyle.Subtitle, "GeoResult");
				cell.TextLabel.Text = result.FormattedAddress;
				cell.DetailTextLabel.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.00000}, {1:0.00000}", result.Location.Latitude, result.Location.Longitude);
				return cell;
			}
		}

		#endregion
				
		#region Member variables

		string m_address;
		GeoResult m_selectedResult;
		GeoResponse m_geoResponse;
		RunWorkerCompletedEventArgs m_workerCompletedEventArgs;
		
		#endregion
		
		#region Constructors

		public GeocoderView (IntPtr handle) : base (handle)
		{
			Initialize();
		}
		
		[Export("initWithCoder:")]
		public GeocoderView (NSCoder coder) : base (coder)
		{
			Initialize();
		}
		
		public GeocoderView() : base("GeocoderView_iPhone", null)
		{
			Initialize();
		}
		
		void Initialize()
		{
		}

		#endregion
		
		public string Address { set { m_address = value; } }
		
		[Export("cancel:")]
		void cancel(UIBarButtonItem sender)
		{
			if (Cancelled != null)
			{
				Cancelled(this, null);
			}
		}
		
		[Export("done:")]
		void done(UIBarButtonItem sender)
		{
			if (Done != null)
			{
				Done(this, null);
			}
		}

		public event EventHandler Done;
		public event EventHandler Cancelled;
		
		public GeoResult SelectedResult { get { return m_selectedResult; } }
		
		public static void GetAddressComponents(GeoResult res, out string street, out string suburb, 
			out string state, out string zip)
		{
			string streetNumber = string.Empty, streetPrefix = string.Empty, streetName = string.Empty;
			street = suburb = state = zip = string.Empty;
			foreach (var component in res.AddressComponents)
			{
				var type = component.Types[0];
				if (type.Equals(GeoAddressType.StreetNumber))
				{
					streetNumber = component.LongName;
				}
				else if (type.Equals(GeoAddressType.Route)) {
					streetName = component.LongName;
				}
				else if (type.Equals(GeoAddressType.Subpremise)) {
					streetPrefix = component.LongName;
				}
				else if (type.Equals(GeoAddressType.StreetAddress)) {
					street = component.LongName;
				}
				else if (type.Equals(GeoAddressType.Locality))
				{
					suburb = component.LongName;
				}
				else if (type.Equals(GeoAddressType.AdministrativeAreaLevel1))
				{
					state = component.ShortName;
				}
				else if (type.Equals(GeoAddressType.PostalCode))
				{
					zip = component.ShortName;
				}
				zip = zip == null ? string.Empty : zip; // check again
			}
			if (street.Length == 0) {
				street = streetNumber + ((streetPrefix.Length > 0 && streetName.Length > 0) ? ("/" + streetPrefix) : "") + (streetName.Length > 0 ? (" " + streetName) : "");
			}
		}

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();
			Title = TextConstants.GetText("Find address");
			statusMessage.Text = m_address;
			statusIndicator.StartAnimating();
			resultTable.Hidden = true;
			var worker = new BackgroundWorker();
			worker.DoWork += DoGeoRequest;
			worker.RunWorkerCompleted += GeoRequestCompleted;
			worker.RunWorkerAsync();
		}

		private void DoGeoRequest(object sender, DoWorkEventArgs e)
		{
			var request = new ForwardGeoRequest(m_address, null, null);
			var req = new GeoClient().GetGeoResponse(request);
			
			Logger.Info("GeocoderView", "DoGeoRequest: result cords=" + req.Status.ToString());
			e.Result = req;
		}

		private void GeoRequestCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			m_workerCompletedEventArgs = e;
			if (e.Error != null || e.Result == null)
			{
				statusMessage.Text = TextConstants.GetText("The address could not be looked up.");
				statusIndicator.StopAnimating();
			}
			else
			{
				var response = e.Result as GeoResponse;
				if (response != null && response.Status == GeoStatus.Ok)
				{
					m_geoResponse = response;
					var dataSource = new GeoResultSource(response);
					dataSource.SelectedIndexChanged += (a, c) => UpdateResult();
					resultTable.Source = dataSource;
					resultTable.Hidden = false;
					statusMessage.Text = TextConstants.GetText("Choose the address:");
				}
				else
					statusMessage.Text = TextConstants.GetText(response != null && response.Status == GeoStatus.ZeroResults ? "Address not found." : "The address could not be looked up.");
				statusIndicator.StopAnimating();
			}
		}

		private void UpdateResult()
		{
			if (m_geoResponse != null && (resultTable.Source as GeoResultSource).SelectedIndex < m_geoResponse.Results.GetUpperBound(0) + 1)
            {
                m_selectedResult = m_geoResponse.Results[(resultTable.Source as GeoResultSource).SelectedIndex];
                if (Done != null)
                {
                    Done(this, null);
                }
            }
        }

		void ReleaseDesignerOutlets()
		{
			if (buttonCancel != null) {
				buttonCancel.Dispose();
				buttonCancel = null;
			}
			if (buttonDone != null) {
				buttonDone.Dispose();
				buttonDone = null;
			}
			if (resultTable != null) {
				resultTable.Dispose();
				resultTable = null;
			}
			if (statusIndicator != null) {
				statusIndicator.Dispose();
				statusIndicator = null;
			}
			if (statusMessage != null) {
				statusMessage.Dispose();
				statusMessage = null;
			}
		}
		
		[Outlet]
		[GeneratedCode ("iOS Designer", "1.0")]
		UIBarButtonItem buttonCancel { get; set; }
		
		[Outlet]
		[GeneratedCode ("iOS Designer", "1.0")]
		UIBarButtonItem buttonDone { get; set; }
		
		[Outlet]
		[GeneratedCode ("iOS Designer", "1.0")]
		UITableView resultTable { get; set; }
		
		[Outlet]
		[GeneratedCode ("iOS Designer", "1.0")]
		UIActivityIndicatorView statusIndicator { get; set; }
		
		[Outlet]
		[GeneratedCode ("iOS Designer", "1.0")]
		UILabel statusMessage { get; set; }

	}
}

/*
 * Builds the link that downloads an app upgrade from a server base URL, an app bundle and a
 * version. Set the server, AppBundle and Version before calling GetDownloadLocation, which fills
 * DownloadLocation.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model
{
	[Serializable]
	public class UpgradeInfo
	{
		const string UrlFormat = @"{0}manifest.jspa?id={1}&version={2}";
		const string LogSource = "Upgrade info";
		const string UpgradeUrlPadding = "itms-services://?action=download-manifest&url=";

		public UpgradeInfo()
		{
		}

		public UpgradeInfo(string server)
			: this()
		{
			SetServerUrl(server);
		}

		bool IsValide
		{
			get { return !string.IsNullOrWhiteSpace(Version) && ServerUrl != null; }
		}

		public string ServerUrl
		{
			private set;
			get;
		}



		public string Version
		{
			set;
			get;
		}

		public string DownloadLocation
		{
			private set;
			get;
		}

		public string AppBundle
		{
			set;
			private get;
		}

		public string Script
		{
			set;
			private get;
		}

		public void SetServerUrl(string serverUrl)
		{
			ServerUrl = serverUrl;
		}

		public void GetDownloadLocation()
		{
			// ServerUrl is joined directly, so it needs its own trailing '/'. Example: server S/,
			// bundle b and version 2 give S/manifest.jspa?id=b&version=2. The '&' is then written
			// as %26 so the whole link stays one url parameter after the prefix.
			string requestLink = string.Format(UrlFormat, ServerUrl, AppBundle, Version);
			DownloadLocation = UpgradeUrlPadding + requestLink.Replace("&", "%26");
		}
        }
}

using System;
using System.Linq;
using Dalvaria.WasteOnBoard.DataAccess.MomServer;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Features;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Updates
{
	/// <summary>
	/// The latest version is the upgrade the back office names in its answer to the device's
	/// authentication; without one, the running version.
	/// </summary>
	public class UpdateCheckFeature : Model.Features.UpdateCheckFeature
	{
		private readonly Func<IosSessionInformation> _authenticate;

		/// <summary>
		/// authenticate asks the back office (the device authentication of the session's DAL).
		/// </summary>
		public UpdateCheckFeature(Func<IosSessionInformation> authenticate)
		{
			_authenticate = authenticate;
		}

		public IosSessionInformation SessionInformation { get; set; }

		/// <summary>
		/// Asks the back office each time; when it cannot be reached, its last answer counts.
		/// </summary>
		public override UpdateCheckResult GetLatestVersion()
		{
			try
			{
				SessionInformation = _authenticate();
			}
			catch (Exception ex)
			{
				Util.Logger.Error("UpdateCheckFeature", ex);
			}
			var upgrade = SessionInformation == null ? null : SessionInformation.Upgrade;
			if (upgrade == null)
				return new UpdateCheckResult(Device.AppVersion, null);
			return new UpdateCheckResult(upgrade.Version, upgrade.Files == null ? null : upgrade.Files.FirstOrDefault())
			{
				ForceUpdate = SessionInformation.UpgradeRequiredSpecified && SessionInformation.UpgradeRequired
			};
		}
	}
}

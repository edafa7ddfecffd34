using System.Linq;
using Dalvaria.WasteOnBoard.DataAccess.MomServer;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Features;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Updates
{
	/// <summary>
	/// The latest version is the upgrade the message server named in its answer to the device's
	/// log-on; without one, the running version.
	/// </summary>
	public class UpdateCheckFeature : Model.Features.UpdateCheckFeature
	{
		public IosSessionInformation SessionInformation { get; set; }

		public override UpdateCheckResult GetLatestVersion()
		{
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

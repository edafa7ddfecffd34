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
		private readonly Func<SessionDal> _sessionDal;
		/// <summary>The DAL whose device authentication answered last.</summary>
		private SessionDal _answered;

		/// <summary>
		/// sessionDal makes the DAL that asks the back office (its device authentication).
		/// </summary>
		public UpdateCheckFeature(Func<SessionDal> sessionDal)
		{
			_sessionDal = sessionDal;
		}

		public IosSessionInformation SessionInformation { get; set; }

		/// <summary>
		/// Asks the back office each time; when it cannot be reached, its last answer counts.
		/// </summary>
		public override UpdateCheckResult GetLatestVersion()
		{
			try
			{
				var dal = _sessionDal();
				SessionInformation = dal.AuthenticateDevice(null);
				_answered = dal;
			}
			catch (Exception ex)
			{
				Util.Logger.Error("UpdateCheckFeature", ex);
			}
			var upgrade = SessionInformation == null ? null : SessionInformation.Upgrade;
			if (upgrade == null)
				return new UpdateCheckResult(Device.AppVersion, null);
			// Without a file named, the address is the one a required upgrade gets (the server's manifest of the version).
			var info = new UpgradeInfo();
			_answered.LoadUpgradeInfo(info);
			return new UpdateCheckResult(upgrade.Version, upgrade.Files == null ? info.DownloadLocation : upgrade.Files.FirstOrDefault())
			{
				ForceUpdate = SessionInformation.UpgradeRequiredSpecified && SessionInformation.UpgradeRequired
			};
		}
	}
}

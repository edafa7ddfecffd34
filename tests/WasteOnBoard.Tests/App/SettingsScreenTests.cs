using System;
using System.Linq;
using System.Reflection;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
using Foundation;
using UIKit;
using WasteOnBoard.DORBENO.Login;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class SettingsScreenTests
	{
		/// <summary>
		/// A new process: the next ConfigManager reads the settings again from the user defaults file.
		/// </summary>
		static ConfigManager Restart()
		{
			typeof(ConfigManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			return ConfigManager.Instance;
		}

		[Fact]
		public void AServerUrlChangedOnTheSettingsScreenIsKeptAcrossARestartAndRaisesConfigsUpdated()
		{
			const string url = "http://127.0.0.1:8123/dcs/";
			var updates = 0;
			ConfigManager.Instance.ConfigsUpdated += (s, e) => updates++;
			var screen = new SettingsController(ConfigManager.Instance.Configs, true);
			var field = screen.View.Subviews.OfType<UITextField>().First(f => f.Placeholder == "Server URL");

			field.Text = url;
			field.SendActionForControlEvents(UIControlEvent.EditingDidEnd);

			Assert.Equal(1, updates);
			Assert.Equal(url, ConfigManager.Instance.Configs.ServerUrl);
			Assert.Equal(url, Restart().Configs.ServerUrl);

			// a value its type can't take is logged and not kept: the setting stays as it was
			ConfigManager.Instance.ModifySetting("ServerType", "1");
			ConfigManager.Instance.ModifySetting("ServerType", "MOM");
			Assert.Equal(ServerType.Mom, Restart().Configs.SelectedServer);
			ConfigManager.Instance.GetValuesFromIosUserSettings();
			Assert.Equal(ServerType.Mom, Device.ServerType);

			foreach (var key in new[] { "ServerType", "ServerUrl" })
				NSUserDefaults.StandardUserDefaults.RemoveObject(key);
			NSUserDefaults.StandardUserDefaults.Synchronize();
			Restart();
		}
	}
}

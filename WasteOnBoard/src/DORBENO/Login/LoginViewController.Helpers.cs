using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.Features;
using Dalvaria.WasteOnBoard.Model.Login;
using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard.DORBENO.Login
{
    /// <summary>
    /// The login screen's menu, recovery and licence-retry helpers and its look (colour sets,
    /// button texts, formats).
    /// </summary>
    public partial class LoginViewController
    {
        /// <summary>
        /// Set when the server settings change; the server label is refreshed on the next update.
        /// </summary>
        internal static bool ServerSettingsModified = true;

        static LoginViewController()
        {
            ConfigManager.Instance.ConfigsUpdated += (s, e) => ServerSettingsModified = true;
        }

        private UIBarButtonItem _settingsButton;

        /// <summary>
        /// The bar button that opens the login menu.
        /// </summary>
        private UIBarButtonItem SettingsButton
        {
            get { return _settingsButton ?? (_settingsButton = new UIBarButtonItem(UIBarButtonSystemItem.Action, BtnMenuTouchUpInside)); }
        }

        private List<MenuOption> GetMenuOptions()
        {
            return new List<MenuOption>
            {
                new MenuOption(R.SouceGet("dialog_menu_option_about"), HomeMenuOption.About),
                new MenuOption(R.SouceGet("dialog_menu_option_copyright"), HomeMenuOption.Copyright),
                new MenuOption(R.SouceGet("dialog_menu_option_release_notes"), HomeMenuOption.ReleaseNote),
                new MenuOption(R.SouceGet("dialog_menu_option_feedback"), HomeMenuOption.FeedBack)
            };
        }

        /// <summary>
        /// The menu option shown under the title; Cancel for none.
        /// </summary>
        private HomeMenuOption GetHomeMenuOptions(string title)
        {
            var option = GetMenuOptions().FirstOrDefault(m => m.Title == title);
            return option == null ? HomeMenuOption.Cancel : option.Option;
        }

        private const string CopySettingsUrlFormat = "copySettings.jspa?device={0}";
        private const string DalvariaContactUrl = "https://www.dalvaria.example/contact";

        /// <summary>
        /// The folder the sessions and login files are kept in (the app's documents).
        /// </summary>
        private static string SessionPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal); }
        }

        /// <summary>
        /// The file the device ID for the current server is kept in.
        /// </summary>
        private static string DeviceIDPath { get; set; }

        private static string UrlDigest(string url)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(url ?? ""))).Replace("-", "");
        }

        private enum LicenseMode { None, Standard }

        /// <summary>
        /// Standard (device licence) when the app has a licence manager, else None (customer
        /// login); the licence session's checks run in both.
        /// </summary>
        private LicenseMode LicenseFeature(string deviceId)
        {
            if (_licenseSession != null)
                _licenseSession.DeviceId = deviceId;
            return Device.Features.Contains(Feature.LicenseManager) ? LicenseMode.Standard : LicenseMode.None;
        }

        /// <summary>
        /// The newest version the update check feature knows; without one the running version.
        /// </summary>
        private static UpdateCheckResult GetLatestVersion()
        {
            if (!Device.Features.Contains(Feature.UpdateCheck))
                return new UpdateCheckResult(Device.AppVersion, null);
            return ((UpdateCheckFeature)Device.Features[Feature.UpdateCheck]).GetLatestVersion();
        }

        /// <summary>
        /// Takes the device ID kept for this server, or the device's own identifier, stores it and
        /// logs in with it.
        /// </summary>
        private void StartDeviceIDReceiveProccess()
        {
            if (DeviceIDPath == null)
                DeviceIDPath = Path.Combine(SessionPath, "deviceid." + UrlDigest(ConfigManager.Instance.Configs.CurrentServerUrl) + ".xml");

            var deviceId = File.Exists(DeviceIDPath)
                ? File.ReadAllText(DeviceIDPath).Trim()
                : UIDevice.CurrentDevice.IdentifierForVendor.AsString();
            File.WriteAllText(DeviceIDPath, deviceId);
            ConfigManager.Instance.Configs.DeviceId = deviceId;
            DoLogin();
        }

        private void StartRecovery()
        {
            if (_restoreSessionWorker == null)
            {
                _restoreSessionWorker = new BackgroundWorker();
                _restoreSessionWorker.DoWork += BackgroundWorkerResume;
                _restoreSessionWorker.RunWorkerCompleted += HandleRunWorkerCompleted;
            }
            RestoreCrashedSession();
        }

        private void RetryLicense()
        {
            ManagePanelVisibility(false);
            CreateLicenseSession();
            _licenseSession.ForceCheck();
        }

        private void RetryLogin()
        {
            CreateSessionAndLogin();
        }

        private void ProcessStickyNote(StickyNote note)
        {
            _statusSource.AddMessage(note.Title, note.Status);
            tvStatus.ReloadData();
        }

        /// <summary>
        /// A blocked device keeps its log-in fields off; a message, when given, is listed.
        /// </summary>
        private void ProcessDeviceBlocked(bool blocked, string message)
        {
            if (!blocked)
                return;
            ChangeInputFieldsState(false);
            if (!string.IsNullOrEmpty(message))
                ProcessStickyNote(new StickyNote { Title = message, Status = StatusType.Inactive });
        }

        private void ReceivedStickyNotes(bool received)
        {
            if (!received)
                ReceiveStickAlerts(txtTruckID.Text);
        }

        private static class ColorScheme
        {
            public const string RedColorSet = "RedColorSet";
            public const string GreenColorSet = "GreenColorSet";
            public const string BlueColorSet = "BlueColorSet";
        }

        private static class ButtonText
        {
            public static string BtnTxtRecover { get { return R.SouceGet("login_button_recover"); } }
            public static string BtnTxtLicense { get { return R.SouceGet("login_button_license"); } }
        }

        private static class Format
        {
            public const string DateFormat = "dd-MM-yyyy";
            public const string DateTimeFormat = "dd-MM-yyyy HH:mm:ss";
        }

        private static class UndetectedRecovery
        {
            public const string UndetectedRecoveryMsg = "No session to recover.";
        }
    }

    internal static class LoginFieldExtensions
    {
        /// <summary>
        /// Takes the error mark (a red border) off a field and lets it be edited again.
        /// </summary>
        public static void ResetField(this UITextField field)
        {
            field.Enabled = true;
            field.Layer.BorderWidth = 0;
        }

        /// <summary>
        /// Whether the view carries the error mark (a red border).
        /// </summary>
        public static bool RecognizesError(this UIView view)
        {
            return view.Layer.BorderWidth > 0 && view.Layer.BorderColor == UIColor.Red.CGColor;
        }

        /// <summary>
        /// The text of a numbered string resource.
        /// </summary>
        public static string GetResourceString(this int id)
        {
            return R.SouceGet(id.ToString());
        }
    }
}

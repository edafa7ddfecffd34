using System;
using Foundation;
using UIKit;
using CoreGraphics;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard.DORBENO.Login
{
    /// <summary>
    /// The login screen's banner colour and title font.
    /// </summary>
    internal static class Configurator
    {
        public static UIColor BannerColor { get { return UIColor.FromRGB(0, 84, 147); } }

        public static UIFont DefaultFontBold { get { return UIFont.BoldSystemFontOfSize(17f); } }
    }

    /// <summary>
    /// A titled screen showing one text (about, copyright).
    /// </summary>
    internal class SimpleTextViewController : UIViewController
    {
        private readonly string _text;

        public SimpleTextViewController(string title, string text)
        {
            Title = title;
            _text = text;
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            View.AddSubview(new UITextView(View.Bounds) { Text = _text, Editable = false, BackgroundColor = UIColor.Clear, TextColor = UIColor.White });
        }
    }

    public enum ActiveSettingEditableState { Enabled, Disabled }

    /// <summary>
    /// The server settings (server, MOM server and, when hidden settings are shown, the device
    /// ID); an edit goes to the settings bundle's values (ConfigManager.ModifySetting, kept in the
    /// user defaults) when its field is left. With the active setting's editable state Disabled
    /// the URL of the server in use can't be edited, the others can.
    /// </summary>
    public class SettingsController : UIViewController
    {
        private readonly ConfigBundle _settings;
        private readonly bool _showDoneButton;

        public SettingsController(ConfigBundle settings, bool showDoneButton)
        {
            _settings = settings;
            _showDoneButton = showDoneButton;
            Title = R.SouceGet("view_title_settings");
        }

        public bool ShowHiddenSettings { get; set; }

        public ActiveSettingEditableState ActiveSettingEditableState { get; set; }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            nfloat top = 20;
            AddField(ref top, "settings_server_url", nameof(ConfigBundle.ServerUrl), _settings.ServerUrl);
            AddField(ref top, "settings_mom_server_url", nameof(ConfigBundle.MOMServerUrl), _settings.MOMServerUrl);
            if (ShowHiddenSettings)
                AddField(ref top, "settings_device_id", nameof(ConfigBundle.DeviceId), _settings.DeviceId);

            if (_showDoneButton)
                NavigationItem.RightBarButtonItem = new UIBarButtonItem(UIBarButtonSystemItem.Done, (s, e) => DismissViewController(true, null));
        }

        private void AddField(ref nfloat top, string placeholder, string key, string value)
        {
            var field = new UITextField(new CGRect(20, top, View.Bounds.Width - 40, 31))
            {
                Placeholder = R.SouceGet(placeholder),
                Text = value,
                Enabled = ActiveSettingEditableState == ActiveSettingEditableState.Enabled
                    || key != (_settings.SelectedServer == ServerType.Mom ? nameof(ConfigBundle.MOMServerUrl) : nameof(ConfigBundle.ServerUrl))
            };
            field.EditingDidEnd += (s, e) => ConfigManager.Instance.ModifySetting(key, field.Text);
            View.AddSubview(field);
            top += 41;
        }
    }

    /// <summary>
    /// A web page (release notes, contact) with, if asked, a button to the settings screen.
    /// </summary>
    internal class WebViewController<TSettings> : UIViewController where TSettings : UIViewController
    {
        private readonly string _url;
        private readonly TSettings _settingsController;
        private readonly bool _showSettings;

        public WebViewController(string url, TSettings settingsController, bool showSettings)
        {
            _url = url;
            _settingsController = settingsController;
            _showSettings = showSettings;
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            var webView = new UIWebView(View.Bounds);
            View.AddSubview(webView);
            webView.LoadRequest(new NSUrlRequest(new NSUrl(_url)));

            if (_showSettings)
                NavigationItem.RightBarButtonItem = new UIBarButtonItem(UIBarButtonSystemItem.Edit, (s, e) => NavigationController.PushViewController(_settingsController, true));
        }
    }

    /// <summary>
    /// The login menu's popover delegate; the popovers keep the default behaviour (dismissed by a
    /// tap outside).
    /// </summary>
    internal class PopoverDelegate : UIPopoverControllerDelegate
    {
    }

    /// <summary>
    /// Asks for an e-mail address and hands the release-notes link to the mail app.
    /// </summary>
    internal class SendReleaseNotePopUp : UIViewController
    {
        private readonly string _releaseNotesUrl;

        public SendReleaseNotePopUp(string releaseNotesUrl)
        {
            _releaseNotesUrl = releaseNotesUrl;
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            var address = new UITextField(new CGRect(10, 10, 300, 31)) { Placeholder = R.SouceGet("action_send_email"), KeyboardType = UIKeyboardType.EmailAddress };
            var send = new UIButton(new CGRect(10, 51, 300, 31));
            send.SetTitle(R.SouceGet("action_send_email"), UIControlState.Normal);
            send.TouchUpInside += (s, e) => UIApplication.SharedApplication.OpenUrl(new NSUrl(
                "mailto:" + Uri.EscapeDataString(address.Text ?? "") + "?subject=" + Uri.EscapeDataString(Title ?? "Release Notes") + "&body=" + Uri.EscapeDataString(_releaseNotesUrl)));
            View.AddSubview(address);
            View.AddSubview(send);
        }
    }
}

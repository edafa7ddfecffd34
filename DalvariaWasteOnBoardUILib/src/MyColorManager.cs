using System;
using System.Collections.Generic;
using System.Globalization;
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib
{
    /// <summary>
    /// Names of the app's palette colours (see MyColorManager) and the button images that go with them.
    /// </summary>
    public static class ColorConst
    {
        public const string DefaultBackgroundColor = "Background";
        public const string ButtonOn = "ButtonBlue";
        public const string ButtonOff = "ButtonGrey";
        public const string ButtonForeColor = "ButtonFore";
        public const string LoginTextColor = "LoginText";
        public const float ButtonPressedAlpha = 0.5f;
        public const string ButtonLoginImageString = "ButtonLogin.png";
    }

    /// <summary>
    /// Turns palette colour names and HTML colour codes into colours.
    /// </summary>
    public static class MyColorManager
    {
        static readonly Dictionary<string, string> Palette = new Dictionary<string, string>
        {
            { ColorConst.DefaultBackgroundColor, "#EFEFF4" },
            { "ButtonBlue", "#1E73BE" },
            { "ButtonGrey", "#8E8E93" },
            { "ButtonOrange", "#F39200" },
            { ColorConst.ButtonForeColor, "#FFFFFF" },
            { ColorConst.LoginTextColor, "#FFFFFF" },
        };

        static readonly Dictionary<ColorUtils.MOMColor, string> HtmlCodes = new Dictionary<ColorUtils.MOMColor, string>
        {
            { ColorUtils.MOMColor.Black, "#000000" }, { ColorUtils.MOMColor.Blue, "#0000FF" },
            { ColorUtils.MOMColor.Green, "#008000" }, { ColorUtils.MOMColor.Gray, "#808080" },
            { ColorUtils.MOMColor.LightBlue, "#ADD8E6" }, { ColorUtils.MOMColor.LightGray, "#D3D3D3" },
            { ColorUtils.MOMColor.LightGreen, "#90EE90" }, { ColorUtils.MOMColor.LightOrange, "#FFD580" },
            { ColorUtils.MOMColor.LightRed, "#FF7F7F" }, { ColorUtils.MOMColor.Magnify, "#FF00FF" },
            { ColorUtils.MOMColor.Red, "#FF0000" }, { ColorUtils.MOMColor.Orange, "#FFA500" },
            { ColorUtils.MOMColor.Yellow, "#FFFF00" }, { ColorUtils.MOMColor.White, "#FFFFFF" },
        };

        /// <summary>
        /// A palette colour by name, or an HTML code ("#RRGGBB"); null for an unknown name.
        /// </summary>
        public static UIColor FromUIColor(string name, float alpha = 1f)
        {
            string code;
            if (!Palette.TryGetValue(name, out code))
                code = name;
            int rgb;
            if (code == null || !code.StartsWith("#", StringComparison.Ordinal) || code.Length != 7
                || !int.TryParse(code.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgb))
                return null;
            return UIColor.FromRGBA((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF, (int)Math.Round(alpha * 255));
        }

        public static UIColor FromHtmlColorCode(ColorUtils.MOMColor color)
        {
            return FromUIColor(HtmlCodes[color]);
        }

        /// <summary>
        /// The image with 20-point left and right caps that stay fixed while the middle stretches.
        /// </summary>
        public static UIImage StretchPhotoImages(string imageFile)
        {
            var image = UIImage.FromFile(imageFile);
            return image == null ? null : image.CreateResizableImage(new UIEdgeInsets(0, 20, 0, 20), UIImageResizingMode.Stretch);
        }
    }
}

#region Usings

using System.Globalization;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp
{
    /// <summary>
    /// Shared formatting helpers for the HTTP layer.
    /// </summary>
    internal static class Helpers
    {
        /// <summary>
        /// Culture cache, created lazily and kept for the process lifetime.
        /// </summary>
        private static CultureInfo s_cultureInfo = null;
    }
}

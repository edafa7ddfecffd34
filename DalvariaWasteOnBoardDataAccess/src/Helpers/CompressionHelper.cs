/*
 * Two extension classes, one for deflating and one for inflating, each declaring a log source name
 * and a buffer size of 4096.
 */
using System.ComponentModel.Design;
using ICSharpCode.SharpZipLib.GZip;

namespace Dalvaria.WasteOnBoard.DataAccess.Helpers
{
    public static class DeflaterExtension
    {
        #region Properties

        /// <summary>
        /// nameof keeps this string equal to the class name if the class is renamed.
        /// </summary>
        private const string LogSource = nameof(DeflaterExtension);
        private const int SizeBuffer = 4096;
        
        #endregion

    }

    public static class InflaterExtension
    {       
        #region Properties

        private const string LogSource = nameof(InflaterExtension);
        private const int SizeBuffer = 4096;
        
        #endregion
    }
}

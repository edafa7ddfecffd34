using System;
using System.IO;
using UIKit;

namespace WasteOnBoard.DORBENO.Instruction
{
    /// <summary>
    /// Loads the pictures the app keeps in its Documents folder.
    /// </summary>
    internal static class IPhoneUtility
    {
        /// <summary>
        /// Null when the file is not in Documents.
        /// </summary>
        public static UIImage LoadImageFromDocuments(string fileName)
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), fileName);
            return File.Exists(path) ? UIImage.FromFile(path) : null;
        }
    }
}

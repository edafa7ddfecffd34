/*
 * Collects a folder's log files and the zip path they are packed into, and clears a folder's files
 * or subfolders one item at a time. The delete methods count each item as found, then as deleted
 * or not deleted, in a DeleteSummary. A failed delete is logged as a warning and the loop goes on,
 * so one locked item does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Dalvaria.WasteOnBoard.Util
{
    public static partial class FileHelper
    {
        /// <summary>
        /// The log files in a folder and the zip they are packed into, beside the folder.
        /// </summary>
        public class LogFiles
        {
            /// <summary>
            /// Every file under the folder, subfolders included; empty when the folder does not
            /// exist.
            /// </summary>
            public List<string> Files { get; set; }

            /// <summary>The zip file's name.</summary>
            public string Name { get; set; }

            /// <summary>The zip file's full path.</summary>
            public string FullName { get; set; }
        }

        public static LogFiles CreateLog(string path)
        {
            // The zip name comes from the local time to the second, as year, month, day,
            // underscore, hour, minute, second.
            var name = string.Format("Logs_{0:yyyyMMdd_HHmmss}.zip", DateTime.Now);
            // The trailing separator is trimmed before GetDirectoryName so the result is the
            // folder's parent: for a path ending in logs/ the zip goes beside logs, not inside it.
            return new LogFiles
            {
                Files = Directory.Exists(path) ? new List<string>(Directory.GetFiles(path, "*", SearchOption.AllDirectories)) : new List<string>(),
                Name = name,
                FullName = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar)), name)
            };
        }

        public static DeleteSummary DeleteFilesInFolder(string path)
        {
            var summary = new DeleteSummary();
            // Only files directly in the folder count. Directory.GetFiles throws when the folder
            // is missing, before anything is counted.
            foreach (var file in Directory.GetFiles(path))
            {
                summary.FoundFile++;
                try
                {
                    File.Delete(file);
                    summary.DeletedFile++;
                }
                catch (Exception ex)
                {
                    summary.NotDeletedFile++;
                    Logger.Warn(LogSource, "Could not delete " + file + ": " + ex.Message);
                }
            }
            return summary;
        }

        public static DeleteSummary DeleteSubFolders(string path)
        {
            var summary = new DeleteSummary();
            foreach (var folder in Directory.GetDirectories(path))
            {
                summary.FoundFolder++;
                try
                {
                    // The recursive delete removes each subfolder with everything in it; the
                    // folder itself is kept.
                    Directory.Delete(folder, true);
                    summary.DeletedFolder++;
                }
                catch (Exception ex)
                {
                    summary.NotDeletedFolder++;
                    Logger.Warn(LogSource, "Could not delete " + folder + ": " + ex.Message);
                }
            }
            return summary;
        }
    }
}

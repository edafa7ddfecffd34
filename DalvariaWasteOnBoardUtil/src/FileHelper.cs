using System.Collections.Generic;
using System.Security;
using System;
using System.IO;

namespace Dalvaria.WasteOnBoard.Util
{
    /// <summary>
    /// File and directory cleanup helpers.
    /// </summary>
    public static partial class FileHelper
    {
        private const string LogSource = "FileHelper";
        /// <summary>
        /// Age in days used as the default file lifetime.
        /// </summary>
        private const int Days = 30;

        public static void RemoveFilesFromDirectory(string path)
        {
        }

        public static void RemoveFilesFromDirectory(DateTime maxTime, string path)
        {
        }

    
        /// <summary>
        /// Deletes all directories and file inside.
        /// Can't delete "hidden dirs" which can be created by system.
        /// Such hidden files can lead to exception
        /// </summary>
        public static void ClearDirectoryRecursive(string basePath)
        {
        }

        public static void FilesWithExt(string ext, string baseDir)
        {
        }

        public static void EmptyDirSaveExt(string ext, string baseDir)
        {
        }

        public static void DeleteDirectorySafe(string path)
        {
            try
            {
                if (Directory.Exists(path))
                    Directory.Delete(path, true);
            }
            catch (Exception ex)
            {
                Logger.Error(LogSource, ex);
            }
        }

        /// <summary>
        /// The app's own folder of data files (Library in its documents).
        /// </summary>
        public static string WorkingDirectory
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Library"); }
        }

        /// <summary>
        /// Deletes the files under the working directory that the filter takes. When onFound is
        /// given, it runs instead once any such file is found, and deletes what it needs itself.
        /// </summary>
        public static DeleteSummary DeleteAllFiles(Predicate<FileInfo> filter, Action onFound = null)
        {
            var summary = new DeleteSummary();
            if (!Directory.Exists(WorkingDirectory))
                return summary;

            foreach (var file in new DirectoryInfo(WorkingDirectory).GetFiles("*", SearchOption.AllDirectories))
            {
                if (!filter(file))
                    continue;
                summary.AmoutOfFiles++;
                summary.BytesOfDeletedFiles += file.Length;
                if (onFound == null)
                    file.Delete();
            }

            if (summary.AmoutOfFiles > 0 && onFound != null)
                onFound();
            return summary;
        }

        /// <summary>
        /// Counts of files and bytes removed by a delete operation.
        /// </summary>
        public class DeleteSummary
        {
            private int _amoutOfFiles;

            /// <summary>
            /// Long, because byte totals can pass the range of int.
            /// </summary>
            private long _bytesOfDeletedFiles;

            public DeleteSummary()
            {

            }

            public int AmoutOfFiles
            {
                get { return _amoutOfFiles; }
                set { _amoutOfFiles = value; }
            }

            public long BytesOfDeletedFiles
            {
                get { return _bytesOfDeletedFiles; }
                set { _bytesOfDeletedFiles = value;}
            }

            public int FoundFile { get; set; }
            public int FoundFolder { get; set; }
            public int DeletedFile { get; set; }
            public int DeletedFolder { get; set; }
            public int NotDeletedFile { get; set; }
            public int NotDeletedFolder { get; set; }
        }

        /// <summary>
        /// Removes files from the path except those listed in files.
        /// </summary>
        public static void RemoveFilesFromDirectoryWithSaving(string path, IEnumerable<string> files)
        {
        }

        public static void RemoveFilesFromDirectoryWithSaving(string path, DateTime lifeTime, IEnumerable<string> files)
        {
        }
    }
}

using System.Collections.Generic;
using System.Security;
using System;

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
                set { _amoutOfFiles = value; }
            }

            public long BytesOfDeletedFiles
            {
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

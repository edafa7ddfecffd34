/*
 * Writes a document's bytes into a directory, takes the file's extension from the document kind,
 * and returns the full path. It also reports itself as the download-saver feature.
 */
using System;
using System.IO;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Features;

namespace WasteOnBoard.DORBENO
{
    public class DocumentSaver : IDocumentSaver, IFeature
    {
        #region Constants

        private const string LogSource = "DocumentDownloader";
        private const Single ImgQuality = 0.8f;


        #endregion
        public DocumentSaver()
        {
        }

        public Dalvaria.WasteOnBoard.Model.Feature Kind
        {
            get { return Dalvaria.WasteOnBoard.Model.Feature.DownloadSaver; }
        }

        /// <summary>
        /// Writes the document under path, named fileName with the extension of kind, and returns the
        /// full file name.
        /// </summary>
        public string SaveDocumentOnDisk(DocumentType documentType, byte[] data, string path, string fileName, DocumentType kind)
        {
            // CreateDirectory does nothing when the directory already exists, so repeated saves
            // work.
            Directory.CreateDirectory(path);
            // ChangeExtension replaces any extension fileName has: "report.tmp" with Pdf becomes
            // "report.pdf".
            var file = Path.Combine(path, Path.ChangeExtension(fileName, ExtentionOfKind(kind)));
            // A file of the same name is overwritten.
            File.WriteAllBytes(file, data);
            return file;
        }

        public string ExtentionOfKind(DocumentType kind)
        {
            switch (kind)
            {
                case DocumentType.ImgJpg: return ".jpg";
                case DocumentType.ImgPng: return ".png";
                case DocumentType.Pdf: return ".pdf";
                // Every kind other than these three gets ".txt".
                default: return ".txt";
            }
        }

        public void EnableDownloading(bool enable)
        {
        }
    }
}

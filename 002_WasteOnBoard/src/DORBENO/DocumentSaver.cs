using System;
using Dalvaria.WasteOnBoard.Data;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Features;

namespace WasteOnBoard.DORBENO
{
    public class DocumentSaver : IDocumentSaver, IFeature
    {
        #region Constants

        /// <summary>
        /// The log source name is what appears in log output, so keep it stable for anyone
        /// filtering logs.
        /// </summary>
        private const string LogSource = "DocumentDownloader";
        /// <summary>
        /// Image compression quality on a 0 to 1 scale; 0.8 keeps 80 percent quality.
        /// </summary>
        private const Single ImgQuality = 0.8f;


        #endregion
        public DocumentSaver()
        {
        }

        /// <summary>
        /// Getter-only auto-property with no initializer, so Kind is always the enum's default
        /// value.
        /// </summary>
        public Dalvaria.WasteOnBoard.Model.Feature Kind
        {
            get;
        }

        public void EnableDownloading(bool enable)
        {
        }
    }
}

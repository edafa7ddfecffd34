using System;
using System.Diagnostics.CodeAnalysis;
using Dalvaria.WasteOnBoard.Model;
using UIKit;
using CoreGraphics;
using Dalvaria.WasteOnBoard.Model.Attachment;
using Dalvaria.WasteOnBoard.Model.Bulk;
using Dalvaria.WasteOnBoard.Model.BinTracking;


namespace Dalvaria.WasteOnBoard.DataAccess {
    /// <summary>
    /// Build payment details.
    /// </summary>
    public class HtmlPaymentDetailBuilder {
        /// <summary>
        /// Settable by callers; nothing in this class reads it.
        /// </summary>
        public System.Boolean ShowSignature { get; set; }
        /// <summary>
        /// Shared by all instances; as it stands it holds null.
        /// </summary>
        private static readonly System.String LogSource = null;
    }
}

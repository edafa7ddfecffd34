/*
 * Pairs a job with a selection flag; the default constructor leaves Job null and IsSelected false.
 */
namespace Dalvaria.WasteOnBoard.Model.WasteDisposal
{
    #region Using Directives

    using System;

    #endregion

    [Serializable]
    public class WasteDisposalJob
    {
        #region Constructors and Destructors

        public WasteDisposalJob()
        {
        }

        #endregion

        #region Public Properties

        public Job Job { get; set; }

        public bool IsSelected { get; set; }

        #endregion
    }
}

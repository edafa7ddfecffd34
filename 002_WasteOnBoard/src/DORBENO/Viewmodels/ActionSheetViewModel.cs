using System;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.DORBENO.Viewmodels
{
    /// <summary>
    /// Pairs an index with a job-state filter, with an optional click action.
    /// </summary>
    public class ActionSheetViewModel
    {
        private JobStateFilter _filter;

        public ActionSheetViewModel(int index, JobStateFilter filter)
        {
            Index = index;
            Filter = filter;
        }

        /// <summary>
        /// Runs the two-argument constructor first, so Index and Filter are set before OnClick.
        /// </summary>
        public ActionSheetViewModel(int index, JobStateFilter filter, Action onClick)
            : this(index, filter)
        {
            OnClick = onClick;
        }

        #region Getter Setter
        /// <summary>
        /// Index and OnClick can be read only inside this class.
        /// </summary>
        public int Index { private get; set; }

        public string Title { get; private set; }

        public Action OnClick { private get; set; }

        public JobStateFilter Filter
        {
            set { _filter = value; }
        }
        #endregion
    }
}

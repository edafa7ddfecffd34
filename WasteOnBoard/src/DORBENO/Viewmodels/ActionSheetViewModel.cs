/*
 * One option of an action-sheet menu: its position, the job-state filter it applies and the action
 * to run on click. Setting Filter also sets Title from the enum value's description. Both
 * constructors go through that setter, so Title is always filled.
 */
using System;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.DORBENO.Viewmodels
{
    public class ActionSheetViewModel
    {
        private JobStateFilter _filter;

        /// <summary>
        /// Assigns through the Filter property so that Title is derived at once.
        /// </summary>
        public ActionSheetViewModel(int index, JobStateFilter filter)
        {
            Index = index;
            Filter = filter;
        }

        /// <summary>
        /// Chains to the first constructor, then adds the click action.
        /// </summary>
        public ActionSheetViewModel(int index, JobStateFilter filter, Action onClick)
            : this(index, filter)
        {
            OnClick = onClick;
        }

        #region Getter Setter
        /// <summary>
        /// The option's place in the menu.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// The filter's text, as its description gives it.
        /// </summary>
        public string Title { get; private set; }

        public Action OnClick { get; set; }

        public JobStateFilter Filter
        {
            get { return _filter; }
            set
            {
                _filter = value;
                // Title is derived here each time the filter changes, which is why it has no
                // public setter.
                Title = Dalvaria.WasteOnBoard.Util.EnumDescriptionAttribute.TextOf(value);
            }
        }
        #endregion
    }
}

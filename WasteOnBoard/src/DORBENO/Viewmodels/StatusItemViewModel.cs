/*
 * Holds a status entry's id, title, click action, status and removal flag. Each public property
 * only writes its private field. The status starts as Inactive and the removal flag as false.
 */
using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Login;
using Dalvaria.WasteOnBoard.UILib;

namespace WasteOnBoard.DORBENO.Viewmodels
{
    public class StatusItemViewModel
    {
        private string _statusId { get; set; }
        private string _title;
        private Action _onClicked;
        /// <summary>
        /// Inactive until Status is set.
        /// </summary>
        private StatusType _status = StatusType.Inactive;
        /// <summary>
        /// False until CanRemoved is set.
        /// </summary>
        private bool _canRemoved = false;

        #region Getter Setter
        public string StatusId
        {
            set
            { _statusId = value; }
        }

        public string Title
        {
            set { _title = value; }
        }

        public Action OnClicked
        {
            set { _onClicked = value; }
        }

        public StatusType Status
        {
            set { _status = value; }
        }

        public bool CanRemoved
        {
            set { _canRemoved = value; }
        }
        #endregion

    }
}

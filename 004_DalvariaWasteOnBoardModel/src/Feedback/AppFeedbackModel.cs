using System;

namespace Dalvaria.WasteOnBoard.Model.Feedback
{
    #region Class of Feedback Model

    public class AppFeedbackModel
    {
        #region Class fields

        string _subject;
        string _message;
        FeedbackRating _rating;

        #endregion

        #region Constructor

        public AppFeedbackModel()
        {
           
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Write-only. Every assignment stamps LastTimeEdit, even when the value has not changed.
        /// </summary>
        public string Subject
        {
            set
            {_subject = value;

                ValueChange();
            }
        }

        public string Message
        {
            set
            {
                _message = value;

                ValueChange();
            }
        }

        public FeedbackRating Rating
        {
            set
            {
                _rating = value;

                ValueChange();
            }
        }

        /// <summary>
        /// Only the subject is checked; an empty message and any rating still count as valid.
        /// </summary>
        public bool IsValid { get { return !string.IsNullOrEmpty(_subject); } }

        /// <summary>
        /// Stays at DateTime.MinValue until one of the setters first runs.
        /// </summary>
        public DateTime LastTimeEdit { private set; get; }

        #endregion

        #region Private Methods

        void ValueChange()
        {
            // Local time, not UTC; compare it only with other local times.
            LastTimeEdit = DateTime.Now;
        }

        #endregion
    }
    #endregion
}

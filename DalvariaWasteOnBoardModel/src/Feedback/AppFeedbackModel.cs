/*
 * Holds the subject, message and rating of a feedback form. Each of these setters calls
 * ValueChange, which stamps LastTimeEdit with the current time. IsValid needs only a non-empty
 * subject.
 */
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
        /// Every assignment stamps LastTimeEdit, even when the value has not changed.
        /// </summary>
        public string Subject
        {
            get { return _subject; }
            set
            {_subject = value;

                ValueChange();
            }
        }

        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;

                ValueChange();
            }
        }

        public FeedbackRating Rating
        {
            get { return _rating; }
            set
            {
                _rating = value;

                ValueChange();
            }
        }

        /// <summary>
        /// The introduction shown above the feedback form.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Message and rating are not checked, and a subject made only of spaces still counts as
        /// valid.
        /// </summary>
        public bool IsValid { get { return !string.IsNullOrEmpty(_subject); } }

        /// <summary>
        /// Stays at DateTime's default value until one of the three setters runs.
        /// </summary>
        public DateTime LastTimeEdit { private set; get; }

        #endregion

        #region Private Methods

        void ValueChange()
        {
            LastTimeEdit = DateTime.Now;
        }

        #endregion
    }
    #endregion
}

/*
 * Collects errors and warnings from validation; results from several checks can be merged with
 * Combine, and HasError and HasWarning summarize them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Dalvaria.WasteOnBoard.Model
{
    public class ValidationResult
    {
        /// <summary>
        /// Created on the first error only, so it stays null while there are no errors.
        /// </summary>
        List<ValidationResultItem> m_errors = null;
        readonly List<ValidationResultItem> m_warnings = new List<ValidationResultItem>();

        public ValidationResult()
        {
        }


        public ReadOnlyCollection<ValidationResultItem> Errors
        {
            get
            {
                // Unlike Warnings, which is always a collection, this returns null rather than an
                // empty collection when no error was ever added.
                if (m_errors == null)
                    return null;
                return m_errors.AsReadOnly();
            }
        }

        public ReadOnlyCollection<ValidationResultItem> Warnings
        {
            get
            {
                return m_warnings.AsReadOnly();
            }
        }

        public void Combine(ValidationResult another)
        {
            // Items are appended, not merged, so combining the same result twice duplicates them;
            // another must not be null.
            if(another.m_errors != null)
                (m_errors ?? (m_errors = new List<ValidationResultItem>())).AddRange(another.m_errors);

            m_warnings.AddRange(another.m_warnings);
        }

        public void Add(ValidationResultType type, string fieldName, string errMsg)
        {
            // Every type other than Warning is stored as an error.
            List<ValidationResultItem> lst = (type == ValidationResultType.Warning) ? m_warnings : m_errors ?? (m_errors = new List<ValidationResultItem>());
            lst.Add(new ValidationResultItem(type, fieldName, errMsg));
        }

        public bool HasWarning { get { return m_warnings.Count > 0; } }

        public bool HasError { get { return m_errors != null && m_errors.Count > 0; } }
    }

    /// <summary>
    /// Immutable once built: the field name and message are read-only and the result type has a
    /// private setter.
    /// </summary>
    public class ValidationResultItem
    {
        public readonly string FieldName;
        public readonly string ErrorMessage;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ValidationResultType _resultType;

        public ValidationResultItem(ValidationResultType type, string fieldName, string errMsg)
        {
            FieldName = fieldName;
            ErrorMessage = errMsg;
            ResultType = type;
        }

        public ValidationResultType ResultType
        {
            get
            {
                return _resultType;
            }
            private set
            {
                _resultType = value;
            }
        }
    }
}

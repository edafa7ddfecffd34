/*
 * Wraps one string value that can be replaced after construction; the class is serializable and
 * its backing field is hidden from debugger views.
 */
using System;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model
{
    [Serializable]
    public class AlternateReference
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _value;

        public AlternateReference(string value)
        {
            Value = value;
        }

        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
            }
        }
    }
}

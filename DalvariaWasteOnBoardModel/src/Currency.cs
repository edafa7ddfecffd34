/*
 * Holds a currency's symbol and, optionally, its long and short codes; every setter is private, so
 * a Currency never changes after it is constructed.
 */
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model
{
    public class Currency
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _symbol;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _longCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _shortCode;

        /// <summary>
        /// Only the symbol is set here, so LongCode and ShortCode stay null.
        /// </summary>
        public Currency(string symbol)
        {
            Symbol = symbol;
        }

        /// <summary>
        /// None of the three values is checked, so null or empty strings are stored as given.
        /// </summary>
        public Currency(string symbol, string longCode, string shortCode)
        {
            Symbol = symbol;
            LongCode = longCode;
            ShortCode = shortCode;
        }

        public string Symbol
        {
            get
            {
                return _symbol;
            }
            private set
            {
                _symbol = value;
            }
        }

        public string LongCode
        {
            get
            {
                return _longCode;
            }
            private set
            {
                _longCode = value;
            }
        }

        public string ShortCode
        {
            get
            {
                return _shortCode;
            }
            private set
            {
                _shortCode = value;
            }
        }
    }
}

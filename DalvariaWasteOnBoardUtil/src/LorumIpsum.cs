using System.Collections.Generic;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Util {
    /// <summary>
    /// Placeholder text source for generated test data.
    /// </summary>
    public class LorumIpsum : ITextSource
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> _sections;

        public LorumIpsum()
        {
        }

        public string Text
        {
            get { return string.Empty; }
        }

        public int MaxLength
        {
            // Fixed maximum length of 10 for generated text.
            get { return 10; }
        }

        public List<string> Sections 
        {
            get{ return _sections; }
        }
    }

    /// <summary>
    /// Produces text from an ITextSource.
    /// </summary>
    public class TextDataHelper
    {
        private readonly ITextSource _source;
        private readonly int _newLineSize;

        public TextDataHelper(ITextSource source)
        {
        }

    }
}

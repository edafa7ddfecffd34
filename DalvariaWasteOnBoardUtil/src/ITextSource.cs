using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.Util
{
    /// <summary>
    /// Supplies text, its sections and a maximum length for generated data.
    /// </summary>
    public interface ITextSource
    {
        string Text
        {
            get;
        }

        List<string> Sections
        {
            get;
        }

        int MaxLength
        {
            get;
        }
    }
}

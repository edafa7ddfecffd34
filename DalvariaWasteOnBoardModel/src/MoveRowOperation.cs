/*
 * Records one row move within a section, from the source row to the destination row; the three
 * values are read-only after construction.
 */
namespace Dalvaria.WasteOnBoard.Model
{
    public class MoveRowOperation
    {
        public readonly int Section;
        public readonly int SourceRow;
        public readonly int DestinationRow;
        public MoveRowOperation(int section, int source, int dest)
        {
            Section = section;
            SourceRow = source;
            DestinationRow = dest;
        }
    }
}

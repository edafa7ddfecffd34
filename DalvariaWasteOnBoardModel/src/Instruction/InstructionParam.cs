using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.Model
{
    /// <summary>
    /// What an instruction is made or changed with: title, text, pictures to add and to drop.
    /// A null value leaves that part of an existing instruction as it is.
    /// </summary>
    public class InstructionParam
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public IEnumerable<string> ImageFiles { get; set; }
        public IEnumerable<string> DeleteImageFiles { get; set; }
    }

    /// <summary>A change to the instruction with the given id, or its deletion.</summary>
    public class UpdateInstructionParam
    {
        public int Id { get; set; }
        public bool Deleted { get; set; }
        public InstructionParam InstructionParam { get; set; }
    }
}

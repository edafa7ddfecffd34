/*
 * Vehicle-check entry for one VirType, whose answer is the phrase Problem.GetPhrase gives for that
 * type.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.VIRForm
{
    #region Vehicle Inspection

    [Serializable]
    public partial class VirItem : BaseVir
    {
        #region Constructor

        public VirItem(VirType type)
        {
            Type = type;
        }

        #endregion

        #region Public Properties
        public Problem Problem { get; set; }

        public override BaseKind Kind {get {return BaseKind.Vir;}}
        public override string Question { get { return "Please verify your " + Type; } }
        public override string Answer { get { return Problem.GetPhrase(Type); } }
        public VirType Type { get; set; }

        /// <summary>
        /// Valid when the answer is one of the answers offered.
        /// </summary>
        public override bool IsValid()
        {
            // Enum.IsDefined is false for a value cast from a number outside Problem's declared
            // members.
            return Enum.IsDefined(typeof(Problem), Problem);
        }

        #endregion
    }

    #endregion
}

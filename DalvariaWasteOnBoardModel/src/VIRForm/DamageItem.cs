/*
 * Damage-check entry for one DamageType: the question names the type, and the answer is whatever
 * UpdateAnswer last stored.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.VIRForm
{
    #region Damage Item in The Vehicle Inspection

    [Serializable]
    public partial class DamageItem : BaseVir
    {
        string _answer;

        #region Constructor

        public DamageItem(DamageType type)
        {
            Type = type;
        }

        #endregion

        #region Public Propperties

        public override BaseKind Kind {get {return BaseKind.Damage;}}

        public override string Question {get {return "Please verify your " + Type;}}
        /// <summary>
        /// Sealed, so subclasses cannot change where the answer comes from.
        /// </summary>
        public sealed override string Answer {get {return _answer;}}

        public DamageType Type { get; }
        public string RouteCode { get; set; }

        #endregion

        public void UpdateAnswer(string value)
        {
            // Any string is accepted here, including an empty one; IsValid treats null or empty as
            // unanswered.
            _answer = value;
        }

        /// <summary>
        /// Valid once an answer is given.
        /// </summary>
        public override bool IsValid()
        {
            return !string.IsNullOrEmpty(_answer);
        }

    }

    #endregion
}

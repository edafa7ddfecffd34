/*
 * Damage-photo entry of an inspection: its answer and its validity both come from the list of
 * photo files, which SetList replaces as a whole.
 */
using System;
using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.Model.VIRForm
{
    #region Camera's Vir for VIR Check

    [Serializable]
    public partial class CameraVir : BaseVir
    {
        #region class fields

        private readonly List<string> _imageUrlList;
        /// <summary>
        /// Every read and write of the list takes this lock, so Answer and IsValid never see a list
        /// that SetList has only partly replaced.
        /// </summary>
        private readonly object _syncRoot = new object();

        #endregion

        #region Constructor

        public CameraVir()
        {
			_imageUrlList = new List<string>();
		}

        #endregion

        #region Public Propperties

        public override BaseKind Kind { get { return BaseKind.Camera; }}

        public override string Question { get { return "Do you want to take a damage photo?"; } }

        public override string Answer
        {
            get
            {
                // "YES" once at least one photo is held, otherwise "NO".
                lock (_syncRoot)
                return _imageUrlList.Count > 0 ? "YES" : "NO";
            }
        }

        /// <summary>
        /// Valid once at least one photo is held.
        /// </summary>
        public override bool IsValid()
        {
            lock (_syncRoot)
                return _imageUrlList.Count > 0;
        }

        /// <summary>
        /// The damage photos taken: their files, in place of those held so far.
        /// </summary>
        public void SetList(List<string> obj)
        {
            lock (_syncRoot)
            {
                // Clear and AddRange run under one lock; an empty list makes Answer "NO" and
                // IsValid false.
                _imageUrlList.Clear();
                _imageUrlList.AddRange(obj);
            }
        }

        #endregion
    }

    #endregion
}

/*
 * Holds the inspection entries of one report in an ObservableCollectionBase, together with
 * report-wide odometer and sent flags. Add, Remove and the indexer hide the base members and
 * simply forward to them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Dalvaria.WasteOnBoard.Model.VIRForm
{
    #region Vehicle Information Report

    [Serializable]
    [DebuggerTypeProxy(typeof(EnumerableDebuggerTypeProxy))]
    public class VirCollection : ObservableCollectionBase<BaseVir>
    {
        #region Constructor

        public VirCollection(List<BaseVir> items)
        {
            // Items are added one by one through Add, in list order.
            AddRange(items);
		}

		#endregion

		#region Public Properties

        public bool SendendToBackend { get; set; }

        public int? OdoMeter { get; set; }

        #endregion

        #region ICollection Implementation

        public void AddRange(List<BaseVir> items)
        {
			foreach (var item in items)
				Add(item);
        }

		public void Add(BaseVir item)
		{
			base.Add(item);
		}

		#endregion

		#region Indexer
		public BaseVir this[int index]
        {
            get
            {
				return base[index];
            }
            set
            {
				base[index] = value;
            }
        }

		#endregion

		#region property

		public void Remove(BaseVir item)
		{
			base.Remove(item);
		}
		#endregion

		/// <summary>
		/// True when any entry reports itself valid; an empty collection gives false, and OfType
		/// skips null entries.
		/// </summary>
		public bool HasValidItems { get { return this.OfType<BaseVir>().Any(i => i.IsValid()); } }
	}

	#endregion
}

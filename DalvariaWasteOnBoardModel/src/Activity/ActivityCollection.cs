using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Linq;

namespace Dalvaria.WasteOnBoard.Model.Activity
{
    [Serializable]
	[DebuggerTypeProxy(typeof(EnumerableDebuggerTypeProxy))]	
	public class ActivityCollection : ObservableCollectionBase<BaseActivity>
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="Dalvaria.WasteOnBoard.Model.Activity.ActivityCollection"/> class.
		/// </summary>
		public ActivityCollection() : base()
        { }  

		/// <summary>
		/// Add the specified item.
		/// </summary>
		/// <param name="item">Item.</param>
		public void Add(BaseActivity item)
        {
            // Typed wrapper: only BaseActivity instances go in through this class, while storage
            // and change notification are handled by the base collection.
            base.Add(item);
        }

		/// <summary>
		/// Gets or Sets the <see cref="Dalvaria.WasteOnBoard.Model.Activity.ActivityCollection"/> with the specified index.
		/// </summary>
		/// <param name="index">Index.</param>
        public BaseActivity this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                SetItem(index, value);
            }
        }
  
        public void Remove(BaseActivity item)
        {
            base.Remove(item);
        }

        /// <summary>
        /// The job status a status code stands for, and its name; false when the code names no
        /// status.
        /// </summary>
        public bool GetStatusType(int code, out JobStatus status, out string statusName)
        {
            status = (JobStatus)code;
            statusName = Enum.GetName(typeof(JobStatus), code);
            return statusName != null;
        }
    }
}

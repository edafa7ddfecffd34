/*
 * Presents any sequence to the debugger as an array of its elements, enumerating the container
 * again on every read of Items.
 */
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Linq;

namespace Dalvaria.WasteOnBoard.Model
{
    class EnumerableDebuggerTypeProxy
    {
        private IEnumerable _container;

        public EnumerableDebuggerTypeProxy(IEnumerable container)
        {
            _container = container;
        }

        /// <summary>
        /// RootHidden makes the debugger show the elements themselves rather than an Items node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        public object[] Items
        {
            get
            {
                return _container.Cast<object>().ToArray();
            }
        }
    }
}

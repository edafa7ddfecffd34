using System.Collections.Generic;


namespace Dalvaria.WasteOnBoard.Util.Helpers
{
    public static class CollectionExtensions
    {
        #region Extension methods

        /// <summary>
        /// Adds every element to the collection.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> self, IEnumerable<T> elements)
        {
        }

        /// <summary>
        /// Overload for sets, where duplicates are not added again.
        /// </summary>
        public static void AddRange<T>(this ISet<T> self, IEnumerable<T> elements)
        {
        }

        #endregion
    }
}

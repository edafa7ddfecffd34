namespace Dalvaria.WasteOnBoard.Util
{
    public static class ArrayUtil
    {
        #region private cache-clearing generics trick

        /// <summary>
        /// One shared empty array per element type, created once when the generic class is first
        /// used.
        /// </summary>
        private static class EmptyArrayProvider<T>
        {
            #region Members

            public static readonly T[] EmptyArray = new T[0];

            #endregion
        }

        #endregion
    }
}

using System;

namespace GameSupport
{
    /// <summary>Small helpers shared by the achievement and daily task tables.</summary>
    public static class Utils
    {
        /// <summary>
        /// The first element of array for which match is true, or default(T) when none matches (or
        /// the array is null).
        /// </summary>
        public static T ArrayFind<T>(T[] array, Func<T, bool> match)
        {
            if (array == null || match == null)
            {
                return default(T);
            }
            for (int i = 0; i < array.Length; i++)
            {
                if (match(array[i]))
                {
                    return array[i];
                }
            }
            return default(T);
        }
    }
}

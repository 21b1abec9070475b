using System;
using System.Collections.Generic;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    /// <summary>
    /// Helpers for older framework targets that lack these members on IEnumerable and int.
    /// </summary>
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// Takes a lambda expression that is executed on each element of the
        /// IEnumerable object that it is passed.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> list, Action<T> action)
        {
            // A null action is a caller error; a null list is treated as empty and does nothing.
            if (action == null)
                throw new ArgumentNullException("action");
            if (list != null)
                foreach (var item in list) action(item);
        }

        /// <summary>
        /// This method is used to make integer negative
        /// </summary>
        /// <param name="value">Integer value to make nagegative</param>
        public static int Negate(this int value)
        {
            // Multiplying by -1 leaves int.MinValue unchanged, since its negation overflows back
            // to itself in unchecked code.
            return value * -1;
        }
    }
}

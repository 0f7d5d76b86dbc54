/*
 * HasValue is true unless the string is null or empty; whitespace counts.
 */
using System;

namespace Core
{
    public static class StringExtensions
    {
        public static bool HasValue (this String value)
        {
            return !String.IsNullOrEmpty (value);
        }
    }
}

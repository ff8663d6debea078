using System;
using System.Collections.Generic;
namespace Lorrorio.Data
{
    /// <summary>
    /// Writes a property's new value into its field and tells whether the field changed.
    /// </summary>
    public static class CoreValidator
    {
        /// <summary>
        /// Writes value, bounded to min and max, into the field.
        /// </summary>
        public static bool Clamp<T>(ref T field, T value, T min, T max) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
            {
                value = min;
            }
            else if (value.CompareTo(max) > 0)
            {
                value = max;
            }
            return Different(ref field, value);
        }

        public static bool Different<T>(ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            return true;
        }
    }
}

/*
 * Generic wrappers over System.Convert.ChangeType that turn configuration and session values into
 * a requested type.
 */
using System;

namespace Utilities
{
    /// <summary>
    /// Metodos de Utilidad de convercion de tipos
    /// </summary>
    public static class ConversionUtils
    {
        /// <summary>
        /// Convert a type a string
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public static T Convert<T>(string value)
        {
            // For example, Convert<int>("42") returns 42, while "abc" throws FormatException and
            // null throws for any value type.
            return (T)System.Convert.ChangeType(value, typeof(T));
        }

        /// <summary>
        /// Convert a class a object
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public static T Convert<T>(object value)
        {
            return (T)System.Convert.ChangeType(value, typeof(T));
        }
    }
}

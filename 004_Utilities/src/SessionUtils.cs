/*
 * Typed access to the ASP.NET session of the current request, so every method needs
 * HttpContext.Current with session state enabled. Values are stored as objects and converted back
 * through ConversionUtils when read.
 */
using System;
using System.Web;

namespace Utilities
{
    public static class SessionUtils
    {

        /// <summary>
        /// Gets the specified key.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public static T Get<T>(string key)
        {
            var output = default(T);

            var value = HttpContext.Current.Session[key];
            // An absent key and a stored null both give default(T), such as 0 for int, so callers
            // cannot tell them apart from a stored 0.
            if (value != null)
            {
                try
                {
                    // A stored "30" read as int returns 30. An object that is not IConvertible
                    // converts only to its exact type, and any failed conversion surfaces as an
                    // Exception reading "Type not valid".
                    output = ConversionUtils.Convert<T>(value);
                }
                catch
                {
                    throw new Exception("Type not valid");
                }
            }

            return output;
        }
        /// <summary>
        /// Gets the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public static string Get(string key)
        {
            return Get<string>(key);
        }
        /// <summary>
        /// Sets the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public static void Set(string key, object value)
        {
            HttpContext.Current.Session[key] = value;
        }
        /// <summary>
        /// Removes the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        public static void Remove(string key)
        {
            HttpContext.Current.Session.Remove(key);
        }
        /// <summary>
        /// Determines whether the specified key has key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public static bool HasKey(string key)
        {
            // Compares keys with case-sensitive string equality, and reports true even when the
            // stored value is null.
            foreach (string k in HttpContext.Current.Session.Keys)
            {
                if (k == key)
                    return true;
            }
            return false;
        }
    }
}

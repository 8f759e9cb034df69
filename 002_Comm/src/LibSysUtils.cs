/*
 * Converts loosely typed values, such as fields read from a data row, into decimal, float, long,
 * int and DateTime, treating both null and DBNull.Value as missing. Missing values become zero for
 * the numeric types and the current time for DateTime. Any other value goes straight to the
 * matching System.Convert call, so that call's parsing, rounding and exceptions apply unchanged. A
 * separate check reports whether a value is missing or renders as an empty string.
 */
using System;

namespace Comm
{
    /// <summary>
    /// 提供基本的系统功能
    /// </summary>
    public static class LibSysUtils
    {
        #region "数据类型转换"
        /// <summary>
        /// 强制转换为 Decimal
        /// </summary>
        /// <param name="obj">对象</param>
        /// <returns>Decimal</returns>
        public static decimal ToDecimal(object obj)
        {
            // DBNull is tested as well as null because database fields hold DBNull.Value, and
            // Convert.ToDecimal throws InvalidCastException on it. Strings are parsed with the
            // current culture and throw FormatException when not numeric.
            if (Convert.IsDBNull(obj) || obj == null)
            {
                return 0;
            }
            return Convert.ToDecimal(obj);
        }
        /// <summary>
        /// 强制转换为 Single
        /// </summary>
        /// <param name="obj">对象</param>
        /// <returns>Single</returns>
        public static float ToSingle(object obj)
        {
            if (Convert.IsDBNull(obj) || obj == null)
            {
                return 0F;
            }
            return Convert.ToSingle(obj);
        }
        /// <summary>
        /// 强制转换为 Int64
        /// </summary>
        /// <param name="obj">对象</param>
        /// <returns>Int64</returns>
        public static long ToInt64(object obj)
        {
            if (Convert.IsDBNull(obj) || obj == null)
            {
                return 0;
            }
            return Convert.ToInt64(obj);
        }

        /// <summary>
        /// 强制转换为 Int32
        /// </summary>
        /// <param name="obj">对象</param>
        /// <returns>Int32</returns>
        public static int ToInt32(object obj)
        {
            if (Convert.IsDBNull(obj) || obj == null)
            {
                return 0;
            }
            // Fractional inputs are rounded to the nearest even integer, so 2.5 gives 2 and 3.5
            // gives 4. Values outside the Int32 range throw OverflowException.
            return Convert.ToInt32(obj);
        }
        /// <summary>
        /// 强制转换为 DateTime
        /// </summary>
        /// <param name="obj">对象</param>
        /// <returns>DateTime</returns>
        public static DateTime ToDateTime(object obj)
        {
            if (Convert.IsDBNull(obj) || obj == null)
            {
                // A missing date yields the moment of the call rather than a fixed value, so
                // repeated calls return different results.
                return DateTime.Now;
            }
            return Convert.ToDateTime(obj);
        }
        /// <summary>
        /// 是否为NULL或为{string.Empty}
        /// </summary>
        public static bool IsNullOrEmpty(object obj)
        {
            if (Convert.IsDBNull(obj) || obj == null)
            {
                return true;
            }
            // Only a truly empty string counts, so " " is not empty. Non-string values are judged
            // by their ToString text.
            return string.IsNullOrEmpty(obj.ToString());
        }
        #endregion
    }
}

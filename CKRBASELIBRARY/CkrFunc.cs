/*
 * Converts database values loosely. Failed integer and text conversions fall back to 0 and empty
 * text, while the date conversion needs an exact format and throws otherwise.
 */
using System;
using System.Globalization;

namespace CKRBASELIBRARY
{
    /// <summary>
    /// 値の変換
    /// </summary>
    public static class CkrFunc
    {
        /// <summary>
        /// 整数に変換する。null、DBNull、数値でない文字列は 0。
        /// </summary>
        public static int CnvCInt(object value)
        {
            int result;
            // The value is parsed from its ToString text, so a boxed 202404 comes back as is. Text
            // such as "12.5", or a number too large for int, gives 0.
            if (value == null || value is DBNull || !int.TryParse(value.ToString(), out result))
            {
                return 0;
            }
            return result;
        }

        /// <summary>
        /// 文字列に変換する。null、DBNull は空文字。
        /// </summary>
        public static string CnvCStr(object value)
        {
            if (value == null || value is DBNull)
            {
                return "";
            }
            return value.ToString();
        }

        /// <summary>
        /// 書式どおりの文字列を日付に変換する。
        /// </summary>
        public static DateTime CnvDateToStr(string value, string format)
        {
            // The invariant culture makes the format read the same on any machine. Text that does
            // not match throws FormatException.
            return DateTime.ParseExact(value, format, CultureInfo.InvariantCulture);
        }
    }
}

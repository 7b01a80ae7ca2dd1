/*
 * Lenient conversions that return a default or null instead of throwing on bad input.
 */
using System;
using System.Globalization;

namespace ToolsFun
{
    public static class DBConvert
    {
        public static short ToShort(object value, short defaultValue)
        {
            // Example: "12" gives 12; null, "" or "1.5" give defaultValue.
            return short.TryParse(Convert.ToString(value), out short result) ? result : defaultValue;
        }

        public static int ToInt(object value, int defaultValue)
        {
            return int.TryParse(Convert.ToString(value), out int result) ? result : defaultValue;
        }

        /// <summary>
        /// 空白或非日期時為 null
        /// </summary>
        public static DateTime? ToDate(string value)
        {
            // Uses the invariant culture, so "2026/03/31" parses the same on any server culture.
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime result) ? result : (DateTime?)null;
        }

        public static string ToConvert(object value, string defaultValue)
        {
            // Null and DBNull both give defaultValue.
            return value == null || value is DBNull ? defaultValue : Convert.ToString(value);
        }

        /// <summary>
        /// 去掉引號、反斜線與換行，可放進 alert
        /// </summary>
        public static string ToErrorMsg(string msg)
        {
            // Example: It's becomes It s, and each line break becomes a space.
            foreach (string s in new[] { "'", "\"", "\\", "\r", "\n" })
                msg = msg.Replace(s, " ");
            return msg;
        }
    }
}

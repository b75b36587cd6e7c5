/*
 * Rejects text that contains SQL keywords or comment markers by throwing.
 */
using System;
using System.Text.RegularExpressions;

namespace EvreTix.Common
{
    /// <summary>
    /// SQL 数据安全检查
    /// </summary>
    public static class SafeSC
    {
        /// <summary>
        /// 数据含有 SQL 语句关键字或注释符时抛出异常;单引号由调用方处理
        /// </summary>
        public static void CheckDataEx(string data)
        {
            // \b makes keywords match only as whole words, ignoring case: "Select" is rejected but
            // "selection" passes, and null passes.
            if (data != null && Regex.IsMatch(data, @"\b(select|insert|update|delete|drop|alter|create|truncate|exec|execute|union)\b|--|/\*|\*/", RegexOptions.IgnoreCase))
            {
                throw new ArgumentException("数据中含有非法的SQL字符");
            }
        }
    }
}

/*
 * String helpers: TrimQuotes removes every carriage return and then drops the first and last
 * characters, throwing if fewer than two remain; WordCount counts the non-empty pieces left after
 * splitting on spaces, periods and question marks.
 */
using System;
namespace Fenvato.Smartpoint.Plugins.SmartCopy.Common
{
    public static class ExtensionMethods
    {
        public static string TrimQuotes(this string str)
        {
            string newStr = str.Replace("\r", "");
            newStr = newStr.Substring(1, newStr.Length - 2);
            return newStr;
        }

        public static int WordCount(this string str)
        {
            return str.Split(new char[] { ' ', '.', '?' }, StringSplitOptions.RemoveEmptyEntries).Length;
        }
    }
}

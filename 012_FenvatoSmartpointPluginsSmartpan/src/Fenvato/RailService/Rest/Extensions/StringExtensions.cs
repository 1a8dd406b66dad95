/*
 * Adds a Contains overload that takes a StringComparison and returns true when IndexOf finds the
 * text at any position.
 */
using System;

namespace Fenvato.RailService.Rest.Extensions
{
    public static class StringExtensions
    {
        public static bool Contains(this string sourceText, string containedText, StringComparison stringComparison)
        {
            return sourceText.IndexOf(containedText, stringComparison) >= 0;
        }
    }
}

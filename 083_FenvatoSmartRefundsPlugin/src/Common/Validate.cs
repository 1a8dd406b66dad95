/*
 * Static string checks that the refund view model uses to decide whether its Send command is
 * enabled. Most of them return false for null or empty input before applying a regular expression.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Fenvato.SmartRefunds.Plugin.Common
{
    public static class Validate
    {        
	   public static bool IsNumeric(string value)
        {
        	if (string.IsNullOrEmpty(value))
        	{
        		return false;
        	}
        	else
        	{
        		// Every character must be a digit: "12345678901" passes and "12a" fails. In .NET,
        		// \d also accepts other Unicode digits.
        		Regex regEx = new Regex("^\\d+$");
        		return regEx.IsMatch(value);
        	}
        }
        
        public static bool IsDecimal(string value)
        {
            //Since decimal values can have alphabet text in xl fields we are not heavily checking this to maintain the original values.
            return true; 
        }

        public static bool IsAlpha(string value)
        {
        	if (string.IsNullOrEmpty(value))
        	{
        		return false;
        	}
        	else
        	{
        		// Only ASCII letters pass; spaces, digits and accented letters fail.
        		Regex regEx = new Regex("^[a-zA-Z]+$");
        		return regEx.IsMatch(value);
        	}
        }
        
        public static bool IsAlphaNumeric(string value)
        {
           if (string.IsNullOrEmpty(value))
           {
               return false;
           }
           else
           {
               // This to prevent the encoding
               if(value.Contains("<") || value.Contains("^"))
                 return false;
               
           }
           // All other text passes, so "AB 12!" returns true.
           return true;
        }
        
        public static bool IsAlphaNumericOnly(string value)
        {
           if (string.IsNullOrEmpty(value))
           {
               return false;
           }
           else
           {
               Regex regEx = new Regex("[^0-9a-zA-Z]");
               return regEx.IsMatch(value);
           }
        }

        /// <summary>
        /// To check valid email address
        /// </summary>
        /// <param name="value">emailaddress to validate</param>
        /// <returns>Return true if email address is valid</returns>
        public static bool IsEmail(string value)
        {
                if (string.IsNullOrEmpty(value))
                {
                    return false;
                }
                else
                {                 
                    Regex regex = new Regex(@"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                      @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                      @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$", RegexOptions.IgnorePatternWhitespace);
                    
                    return regex.IsMatch(value);
                }
        }

        public static bool IsDOI(string value)
        {
            return true;
        }
    }
}

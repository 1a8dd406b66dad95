using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Fenvato.Smartpoint.Marketplace.Core
{
    /// <summary>
    /// The Basic credential of the marketplace web services: the caller id and the MD5 of today's
    /// UTC date, so the credential changes every day.
    /// </summary>
    public static class DateHashGenerator
    {
        public static string GetMD5HashOfCurrentDate(string userId)
        {
            string date = DateTime.UtcNow.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(date));
                var hex = new StringBuilder();
                foreach (byte b in hash)
                {
                    hex.Append(b.ToString("x2", CultureInfo.InvariantCulture));
                }

                return Convert.ToBase64String(Encoding.UTF8.GetBytes(userId + ":" + hex));
            }
        }
    }
}

/*
 * Defines four discount codes as an enumeration backed by implicit integer values.
 */
using System;

namespace Fenvato.GallaDor.Utils.Enum
{
    public enum discountCode
    {
        /// <summary>
        /// Values follow declaration order (DP 0, DB 1, IP 2, IF 3), so reordering members changes
        /// their numbers.
        /// </summary>
        DP,
        DB,
        IP,
        IF
    }
}

/*
 * Holds two small data types for the tunnel's authentication exchange.
 * SSLAuthenticationResponseInfo carries the fields parsed from the server's reply, namely version,
 * length and redirect URL. SSLProxyItem builds one length-type-data record, and its GetBytes
 * output is joined into the item-based authentication packet, whose total length is added up from
 * each item's totallength.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using Fenvato.HostAccess.Helpers;

namespace Fenvato.HostAccess.ElsavanSSL
{
    /// <summary>
    ///  Class used to hold the ssl authentication response.
    /// </summary>
    class SSLAuthenticationResponseInfo
    {

        /// <summary>
        /// Length of the packet/
        /// </summary>
        internal int totalLength;

        /// <summary>
        /// What version the protocol is currently set as.
        /// </summary>
        internal int version;

        /// <summary>
        /// In the case where we're redirected, this is the address the sslhandler should redirect the traffic to.
        /// </summary>
        internal string redirectURL;
    }

    /// <summary>
    /// Class sued to hold an individual item from the tunnel proxy authentication packet
    /// </summary>
    class SSLProxyItem
    {
        /// <summary>
        /// Item length bytes
        /// </summary>
        internal List<byte> length = new List<byte>(2);

        /// <summary>
        /// Item type bytes
        /// </summary>
        internal List<byte> type = new List<byte>(1);

        /// <summary>
        /// Item data bytes
        /// </summary>
        internal List<byte> data = new List<byte>();

        /// <summary>
        /// the raw length of data required for type and lenth bytes in an item
        /// </summary>
        internal int baselength { get { return length.Capacity + type.Capacity; } }

        /// <summary>
        /// the total length of this proxy item
        /// </summary>
        internal int totallength { get { return (length.Count + type.Count + data.Count); } }

        /// <summary>
        /// gets the bytes for this proxy item
        /// </summary>
        internal byte[] GetBytes()
        {
            // Writes the length bytes, then the type byte, then the data, which is the order the
            // receiver expects for each item.
            List<byte> buffer = new List<byte>();
            buffer.AddRange(length);
            buffer.AddRange(type);
            buffer.AddRange(data);
            return buffer.ToArray();
        }
    }
}

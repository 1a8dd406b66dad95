/*
 * Computes the Adler-32 checksum that zlib streams carry: s1 sums the bytes and s2 sums each
 * running s1, both modulo BASE. Passing a previous result back in as adler continues the checksum
 * across buffers.
 */
using Fenvato.TravelData.Factory.Worldspan.zlib;

namespace Fenvato.TravelData.Factory.Worldspan.zlib
{
    internal sealed class Adler32
    {
        // largest prime smaller than 65536
        private static readonly int BASE = 65521;
        // NMAX is the largest n such that 255n(n+1)/2 + (n+1)(BASE-1) <= 2^32-1
        private static readonly int NMAX = 5552;

        internal long adler32(long adler, byte[] buf, int index, int len)
        {
            if (buf == null)
            {
                // A null buffer yields 1, the starting Adler-32 value.
                return 1L;
            }

            long s1 = adler & 0xffff;
            long s2 = (adler >> 16) & 0xffff;
            int k;

            while (len > 0)
            {
                // Bytes are taken in chunks of at most NMAX so the sums are reduced once per chunk
                // instead of once per byte; len 6000 gives chunks of 5552 and 448.
                k = len < NMAX ? len : NMAX;
                len -= k;
                // The loop is unrolled sixteen bytes at a time, and the loop below handles any
                // remainder under sixteen.
                while (k >= 16)
                {
                    s1 += (buf[index++] & 0xff); s2 += s1;
                    s1 += (buf[index++] & 0xff); s2 += s1;
                    s1 += (buf[index++] & 0xff); s2 += s1;
                    s1 += (buf[index++] & 0xff); s2 += s1;
                    s1 += (buf[index++] & 0xff); s2 += s1;
                    s1 += (buf[index++] & 0xff); s2 += s1;
                    s1 += (buf[index++] & 0xff); s2 += s1;
                    s1 += (buf[index++] & 0xff); s2 += s1;
                    s1 += (buf[index++] & 0xff); s2 += s1;
                    s1 += (buf[index++] & 0xff); s2 += s1;
                    s1 += (buf[index++] & 0xff); s2 += s1;
                    s1 += (buf[index++] & 0xff); s2 += s1;
                    s1 += (buf[index++] & 0xff); s2 += s1;
                    s1 += (buf[index++] & 0xff); s2 += s1;
                    s1 += (buf[index++] & 0xff); s2 += s1;
                    s1 += (buf[index++] & 0xff); s2 += s1;
                    k -= 16;
                }
                if (k != 0)
                {
                    do
                    {
                        s1 += (buf[index++] & 0xff); s2 += s1;
                    }
                    while (--k != 0);
                }

                s1 %= Adler32.BASE;
                s2 %= Adler32.BASE;
            }

            // Starting from adler 1, the single byte 97 gives s1 = 98 and s2 = 98, so the result
            // is 0x00620062.
            return (s2 << 16) | s1;
        }
    }
}

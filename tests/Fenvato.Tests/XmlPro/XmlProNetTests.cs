/*
 * Tests XmlProNet against a one-shot loopback HTTP server that speaks zlib on both sides. The
 * server inflates the posted body, hands the text to a per-test answer function and deflates the
 * reply. The tests check three things: a terminal entry comes back as a cleaned screen with the
 * new session number, an error reply clears the session and returns its text, and a blank password
 * throws.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Fenvato.XmlPro.Utility;
using Xunit;

namespace Fenvato.Tests.XmlPro
{
    public class XmlProNetTests
    {
        /// <summary>
        /// A loopback server that inflates the zlib request, reads the host command from it and
        /// answers a deflated screen that echoes the command under a new session number.
        /// </summary>
        private static Task Serve(HttpListener listener, Func<string, string> answer)
        {
            return Task.Run(() =>
            {
                var context = listener.GetContext();
                var body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                var bytes = body.ToArray();
                string request;
                // The first two bytes are the zlib header; DeflateStream reads the raw deflate
                // data after them and stops before the trailing checksum.
                using (var inflate = new DeflateStream(new MemoryStream(bytes, 2, bytes.Length - 2), CompressionMode.Decompress))
                using (var reader = new StreamReader(inflate, Encoding.UTF8))
                    request = reader.ReadToEnd();

                var reply = Encoding.UTF8.GetBytes(answer(request));
                var zlib = new MemoryStream();
                // 0x78 0x9C is the zlib header for deflate at the default level, so the client
                // receives a complete zlib stream.
                zlib.WriteByte(0x78); zlib.WriteByte(0x9C);
                // leaveOpen keeps zlib writable after the deflater is disposed, and that disposal
                // flushes the final block.
                using (var deflate = new DeflateStream(zlib, CompressionMode.Compress, true))
                    deflate.Write(reply, 0, reply.Length);
                uint a = 1, b = 0;
                // Adler-32 of the uncompressed reply, as the zlib trailer requires: for "ab" (97,
                // 98), a goes 98 then 196 and b goes 98 then 294.
                foreach (var x in reply) { a = (a + x) % 65521; b = (b + a) % 65521; }
                var adler = (b << 16) | a;
                // The checksum is written most significant byte first.
                zlib.Write(new[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
                context.Response.OutputStream.Write(zlib.ToArray(), 0, (int)zlib.Length);
                context.Response.Close();
            });
        }

        [Fact]
        public void Terminal_entry_is_sent_compressed_and_the_screen_read_back()
        {
            using (var listener = Loopback.Listen("/", out var url))
            {
                var server = Serve(listener, request =>
                {
                    var command = Regex.Match(request, "<HOS_CMD>(.*?)</HOS_CMD>").Groups[1].Value;
                    return "<NMW3><SES_NUM>S42</SES_NUM><HOS_RSP><LIN>" + command + " OK   </LIN><LIN>  </LIN><LIN>&gt;</LIN></HOS_RSP></NMW3>";
                });
                var client = new XmlProNet(url, "agent", "secret", "1ABC", "P1");
                string session = null;

                var screen = client.SubmitTerminalTransaction("a10janlonpar", ref session);

                // Waits up to five seconds for the one-shot server; an exception thrown inside it
                // would surface here.
                server.Wait(5000);
                // The screen shows the entry upper-cased, "OK   " with its trailing spaces cut,
                // the blank line dropped and &gt; unescaped, with each kept line ending in
                // Environment.NewLine.
                Assert.Equal("A10JANLONPAR OK" + Environment.NewLine + ">" + Environment.NewLine, screen);
                Assert.Equal("S42", session);
            }
        }

        [Fact]
        public void Expired_session_clears_the_token_and_returns_the_error()
        {
            using (var listener = Loopback.Listen("/", out var url))
            {
                var server = Serve(listener, request => "<XXW><ERROR><TEXT>SESSION EXPIRED</TEXT></ERROR></XXW>");
                var client = new XmlProNet(url, "agent", "secret", "1ABC", "P1");
                string session = "S41";

                var screen = client.SubmitTerminalTransaction("*R", ref session);

                server.Wait(5000);
                Assert.Equal("SESSION EXPIRED", screen);
                // An error reply carrying no session number leaves the token empty, not the
                // earlier "S41".
                Assert.Equal("", session);
            }
        }

        [Fact]
        public void Missing_credentials_stop_before_any_request()
        {
            // No server listens in this test; the call is expected to throw on the blank password.
            var client = new XmlProNet("http://127.0.0.1:9/", "agent", "", "1ABC", "P1");
            string session = null;

            var error = Assert.Throws<InvalidOperationException>(() => client.SubmitTerminalTransaction("*R", ref session));
            Assert.Equal("Password is blank", error.Message);
        }
    }
}

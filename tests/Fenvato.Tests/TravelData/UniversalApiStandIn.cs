// Stand-in for the Universal API server: a loopback HTTPS endpoint that takes the SOAP posts of
// the Universal API factory and answers each one with the body that the test builds from the
// request it got.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Fenvato.Tests.TravelData
{
    /// <summary>
    /// Answers SOAP posts on https://127.0.0.1 with the body its answer function returns for the
    /// request body, and keeps every request it got.
    /// </summary>
    internal sealed class UniversalApiStandIn : IDisposable
    {
        // A throwaway self-signed certificate for 127.0.0.1, used only by this loopback stand-in.
        private const string CertificatePfx =
            "MIIJSQIBAzCCCQ8GCSqGSIb3DQEHAaCCCQAEggj8MIII+DCCA68GCSqGSIb3DQEHBqCCA6AwggOcAgEAMIIDlQYJKoZIhvcNAQcB" +
            "MBwGCiqGSIb3DQEMAQMwDgQIlUwkAWR/7iACAggAgIIDaCNT07cFWoJYvXxTVI932/K5kvKLeVeBo2dZlZ3HypNatFHDsMz1+zqb" +
            "0FHXqR49JMJ6SUcz1YNsc1KRN4DFmdvbYNXPWh58FU4D+fc1c7+xW4rB6jgi/H6MGd5xYh6/YfSmCDzTIWXVd5JIdcyajhmMcAH7" +
            "bFuE2BSHfwFakepoY6Rvk9SVRQl2sH8IpRvJV6cZBIzfxtifQurTNhkBtJKItRAEQXBu0HvuAPxv6ktmXZazVzNsI7oSCszwLSjp" +
            "v3moThEHYiJCFs3OOGgfss941TI9Qj0qPHTYkw5eXu7D4S5dyjqrb/mA2fFKGocGtT8aPkgDxRCegFdc/BQN8DygSoRJjm/SLe7j" +
            "kjq1kIHzNYPSR0kEVxU913dnJFZWg/p51v5+8hdvkWWLscZRDhVjJsKA0J63qptP0RNXjatut8SqsCfQCFnxW7+izrSTybLtwLjx" +
            "6LricsVpQO6rr6HOYkD6xHUvk3Pn7gZUyLUkQdzF8GJ73R9BBu4R6IM4UGuZ/ZxWB9o3oHiCeu9H8jeTlaejnFKBQBLNHq8PA50O" +
            "RHb7Amf420fpeqe5kpe4OHsSLRBhoYk98EiYZZgLwiYbjHahsa0/HJHW5UlhRH2LE7LRWpOO3Kt4MEsqI2EKawxABV0AZavUKUs2" +
            "ddj50a2av9usTirGkZhgMZuB2vEOF9v0/wJ5yoWm507zFeLzlQW3XqtO+F0egLnWjs4vS+ZnsIB6LDcrtEB1mRz6UXkC0Vhk/v7q" +
            "S4oopzSkMo7ZbRqRuccKBTv9Vma2PONFHgajEz5olnXexNwW39FJaU8S6xGCTARWZZRPRLnb/1inNzf32WN17u+hGUUJfUdszoeY" +
            "5ouNNHFsXRb/e6leKg9ZvzJlQ2woo6kK/aVorm8dJjd7jxipZJ8KyoRhYbb7nmA39dLTttLXMgnTzazs1gx6I5jGYZWjmhKrKmJ2" +
            "lQzg3NhsS8NnlJzV87l0YpcmuwYo3Do+6EkxU87xzvikaUOhHveBjBhK7DENAcad403dFQFthq+aqocfhJMKimjUqUjXhDe0pBwI" +
            "AiY1mXNOVyp9b7aj6a/sTI5iD444vjvz1ATd54pVKAfUh1A3V7djC8DYS4aaMqMyPFa7msx4g+LCu6MTVVyqPG7To93AwWLAORx9" +
            "0sue/s72MIIFQQYJKoZIhvcNAQcBoIIFMgSCBS4wggUqMIIFJgYLKoZIhvcNAQwKAQKgggTuMIIE6jAcBgoqhkiG9w0BDAEDMA4E" +
            "CKGfs/ztBOVMAgIIAASCBMjg+zTg4SOKrqAUVcq017woVsEOq+9JKc63BsX06bIk3kwAH9xKe07UBcNLK8rNJiNcIH+DIC+nHS62" +
            "5nT9rghKvVy579aBY9nogOj83dWVwUCFUWeW1F7troZ1mVY4Ra0LmD0BxENB7DJHkl/bDLZX0fRw8p+2MKxC1LPN9vs0xIpqYyjQ" +
            "GHO9tRAjAv4T0vkw69KJ4q7qdMIt6EavtivtArua9MCS7j2HwiNAxeVOep2X+CPdvh+qR5rHKkUXnpDJMYv1H8P80PbJicDf0isy" +
            "NkSdOjptnlAHaeLpAjGoSu+NOv8Hh7WE74KqZh9rtzgh0RhZvwQF7Wvnt2TL57YrU4nmEWocIZm8qdmMIcgtkhTtmyRkUZ7KjQqS" +
            "Oqt6N/mSgTN6agFccyLJP0M+iRMdaadeYyd56Gswtv6fPlhDIArrvzZMWkAKBZv62aSs8ky+1DamD9SXe2OnvCBq3W2DyKAu1VoO" +
            "EQC5qTCqF+B1/XQXNpBiC1+ek83gO4P2cWljeN+z4ATya7p3ids7r1++c+QYzBIjwlTAxtAFJ35eMkk4wJxWtZUgTYKv6QVdHLMK" +
            "keaJKpZDskxSSk4wnvlF7NAFFhf4B1OpVptMa2RE9Q0CKlOb7rFmmE/2EZKxeke8oMMlqG/C8z+KDeoT4/8ZqHu2Q8qBuiZhn31w" +
            "+kFalP6hhtjaZ+W/8pMqR0zEMgaQggjic/Pi/rQo1dJGjSPHYrk4mnRGDfOarGo9yZJxgZuSLBX8CtlQtozavDk5ByqGuRHpGsiu" +
            "tWW43Y9/sqNh5GP+XS3rhpN7NgvYCeOGuY4tCXdm2guv4eiwRrYi5DlyfDUB/T84qDrQR82FDIodWrO31LhLO6bDnxY0psouKkNi" +
            "BlObJ0FJGT1t5Tm9iYiaVpeABywaNx3loDalmAhc5eukvMNVRCm3F+ElPBxkDnZgMpkY4PdQuPrDo0cTen4gE1czpm/i7V6eKzpN" +
            "5ovJfXKOYb8d902llGN6fADj/IbIMQSTOTU4GpnXFoaFVswtx/hoE+r6whNKSXzOq4SjIrOhVYSzx3XCETCMZ05t+uOE5WeXMlyP" +
            "xrJfG7UBgBeIw3QpLNbV2nskzWTlmIdcwDGg7/2D4E6brb/ycPe6YdXUoxYWZZt/K/n40EZqiBi0cISZd3z+jNQ+fJcqzf4N0iUp" +
            "4kFLkwWurzyNVCOkdLMMTAEXG851PHh5QF2r9KJN2NXTZ+wQMTLG0BVcZ/x/rqJO1+URDR/b8z9HFo90cjpSE9WIx6jH68Ls1FoP" +
            "T67PrE/INR23VpSugsMLzVGlTNkrjdp14JNSTrC1YSf3ND+3AOOoN2p5C1ULhjl4mCYNoaJvB3fOAbGKHZ+fM8Rh9/nuuaKN2ENg" +
            "5v5mZehm4ejNp0VLXs0+zqIT6Ugn5Y4sxQlpLPTih3ILYG1LajmjK2FsSIqmY52JaJa/tvbp+s+LfTGMvil/Go55LUsixNqGJJJ0" +
            "EEin6pzLhtLo/Z5G6iptnb5JobG1kI49rJ1jGenqBm9Xjp3aIcKeTCsfIVy7GSEcoxj/IHCc0wU1U5305WThrwdkKu9G8xOrVTw6" +
            "qCS7r8pD3pXwaE/KWXi2FO3C1au40A/PetQHS5rhKIgAuaaOwkkq7RwxJTAjBgkqhkiG9w0BCRUxFgQU7a5FbS9liVrxa/v0xASU" +
            "8OJ65DgwMTAhMAkGBSsOAwIaBQAEFAhcAB6pFYfsIwzLkEvpoxWobLsqBAhFnu0h9V3siAICCAA=";

        /// <summary>
        /// Namespace of SOAP 1.1 envelopes, used both to find the Body of each request and to build
        /// the Envelope and Body of each answer.
        /// </summary>
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// Loads the PFX above with its password; the handshake presents this certificate, and the
        /// validation callback matches against its hash.
        /// </summary>
        private readonly X509Certificate2 certificate = new X509Certificate2(Convert.FromBase64String(CertificatePfx), "standin");
        /// <summary>
        /// Port 0 makes the OS pick a free loopback port at Start; Uri reads the real port back
        /// from LocalEndpoint.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// Supplied by the test: takes the single element inside a request's SOAP Body and returns
        /// the element to place inside the response Body.
        /// </summary>
        private readonly Func<XElement, XElement> answer;
        /// <summary>
        /// The process-wide callback that was in place before construction, put back by Dispose.
        /// </summary>
        private readonly RemoteCertificateValidationCallback previousValidation;

        internal UniversalApiStandIn(Func<XElement, XElement> answer)
        {
            this.answer = answer;
            this.Requests = new List<XElement>();
            this.AuthorizationHeaders = new List<string>();
            this.Paths = new List<string>();

            // The client trusts this certificate only; any other keeps the usual check.
            this.previousValidation = ServicePointManager.ServerCertificateValidationCallback;
            // ServicePointManager is process-wide, so while this instance lives every
            // HttpWebRequest-based HTTPS call accepts either a normally valid chain or a
            // certificate whose SHA-1 hash string equals this one's.
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) =>
                errors == SslPolicyErrors.None || (cert != null && cert.GetCertHashString() == this.certificate.GetCertHashString());

            // Started here so the port is bound as soon as the object exists; as a background
            // thread, the server never keeps the test process alive.
            this.listener.Start();
            new Thread(this.Serve) { IsBackground = true }.Start();
        }

        internal Uri Uri
        {
            get { return new Uri("https://127.0.0.1:" + ((IPEndPoint)this.listener.LocalEndpoint).Port + "/"); }
        }

        /// <summary>
        /// One entry per answered request, in arrival order; index i of Requests,
        /// AuthorizationHeaders and Paths describes the same call.
        /// </summary>
        internal List<XElement> Requests { get; private set; }

        /// <summary>
        /// Holds null for a request that sent no Authorization header.
        /// </summary>
        internal List<string> AuthorizationHeaders { get; private set; }

        /// <summary>
        /// The request target from the request line: for "POST /a/b HTTP/1.1" this stores "/a/b".
        /// </summary>
        internal List<string> Paths { get; private set; }

        public void Dispose()
        {
            // Stopping the listener makes the blocked AcceptTcpClient in Serve throw, which ends
            // that thread; the earlier validation callback is then restored.
            this.listener.Stop();
            ServicePointManager.ServerCertificateValidationCallback = this.previousValidation;
        }

        /// <summary>
        /// Runs on the background thread and handles one connection at a time, each carrying a
        /// single request and response, until the listener is stopped.
        /// </summary>
        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = this.listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    // Both exceptions come from the listener being stopped by Dispose; returning
                    // ends the thread.
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                // Disposing both closes the connection after one exchange, matching the
                // Connection: close header sent with the answer.
                using (client)
                using (var ssl = new SslStream(client.GetStream()))
                {
                    // An IOException from a client that drops out during the handshake or the
                    // exchange is ignored, so the loop moves on to the next connection.
                    try
                    {
                        // No client certificate is asked for, only TLS 1.2 is offered, and
                        // revocation is not checked.
                        ssl.AuthenticateAsServer(this.certificate, false, System.Security.Authentication.SslProtocols.Tls12, false);
                        this.Answer(ssl);
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Reads one HTTP/1.1 request from the decrypted stream, records it, and writes one 200
        /// response carrying the answer function's element.
        /// </summary>
        private void Answer(SslStream ssl)
        {
            var head = new StringBuilder();
            int read;
            // Reading one byte at a time consumes nothing past the blank line, so the body stays
            // in the stream for the Content-Length read below; end of stream also stops the loop.
            while (!head.ToString().EndsWith("\r\n\r\n", StringComparison.Ordinal) && (read = ssl.ReadByte()) >= 0)
            {
                // Each byte becomes one char, which fits the ASCII header text.
                head.Append((char)read);
            }

            // lines[0] is the request line, such as "POST /a/b HTTP/1.1"; the empty strings left
            // by the closing CRLF CRLF are dropped.
            var lines = head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                // Header names match case-insensitively, a repeated header keeps its last value,
                // and the value is trimmed of the space after the colon.
                headers[lines[i].Substring(0, colon)] = lines[i].Substring(colon + 1).Trim();
            }

            string expect;
            // A client that sent Expect: 100-continue may hold back its body until it sees this
            // interim response, so it is written before the body is read.
            if (headers.TryGetValue("Expect", out expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
            {
                var continueBytes = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                ssl.Write(continueBytes, 0, continueBytes.Length);
            }

            var body = new byte[int.Parse(headers["Content-Length"])];
            int got = 0;
            while (got < body.Length)
            {
                // Read can return fewer bytes than asked: with Content-Length 500, a first Read of
                // 300 leaves 200 for the next pass.
                got += ssl.Read(body, got, body.Length - got);
            }

            // The request is the single child of soap:Body; Single throws when Body has no
            // children or several.
            XElement request = XElement.Parse(Encoding.UTF8.GetString(body)).Element(Soap + "Body").Elements().Single();
            string authorization;
            headers.TryGetValue("Authorization", out authorization);
            // The three lists are appended together under one lock so their entries stay aligned.
            lock (this)
            {
                this.Paths.Add(lines[0].Split(' ')[1]);
                this.AuthorizationHeaders.Add(authorization);
                this.Requests.Add(request);
            }

            // Whatever the answer function returns is wrapped in a fresh Envelope and Body in the
            // SOAP namespace.
            var envelope = new XElement(Soap + "Envelope", new XElement(Soap + "Body", this.answer(request)));
            var responseBody = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            // Content-Length counts UTF-8 bytes, not chars; Connection: close tells the client the
            // connection will not be reused.
            var responseHead = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: " + responseBody.Length + "\r\nConnection: close\r\n\r\n");
            ssl.Write(responseHead, 0, responseHead.Length);
            ssl.Write(responseBody, 0, responseBody.Length);
            // Pushes the encrypted records out before the using blocks close the stream.
            ssl.Flush();
        }
    }
}

/*
 * Produces HttpWebRequest objects whose responses are decompressed automatically when the server
 * answers with gzip or deflate content encoding.
 */
using System;
using System.Net;
using System.Reflection;

namespace Fenvato.TravelData.ContentBroker.Helpers.Connections.Soap
{
    /// <summary>
    /// This custom WebRequestCreator supports auto-decompression using gzip or deflate algorithm.
    /// </summary>
    public class CompressibleHttpRequestCreator : IWebRequestCreate
    {
        /// <summary>
        /// Gets a WebRequest object instance of type <see cref="HttpWebRequest"/> with autocompression enabled.
        /// </summary>
        /// <param name="uri"> The target request uri</param>
        /// <returns>A WebRequest instance of type <see cref="HttpWebRequest"/> with autocompression enabled.</returns>
        WebRequest IWebRequestCreate.Create(Uri uri)
        {
            // Reflection is used so a non-public HttpWebRequest constructor taking a Uri and one
            // further argument can be matched; null is passed for that second argument, and if no
            // constructor matches, Activator throws MissingMethodException.
            var request = Activator.CreateInstance(
                typeof(HttpWebRequest),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.CreateInstance,
                null,
                new object[] { uri, null },
                null) as HttpWebRequest;

            if (request == null) { return null; }

            // Setting both flags also makes the request send an Accept-Encoding header naming gzip
            // and deflate.
            request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            return request;

        }
    }
}

/*
 * Streams a local file to a fixed URI as the body of an HTTP POST and counts the upload as
 * successful only on a 200 OK response. The file is read and written in 1 KB chunks. The response
 * is disposed once its status has been read. The file is then deleted in the outer finally,
 * whether the upload succeeded, returned a non-OK status or threw.
 */
using System;
using System.IO;
using System.Net;

namespace Fenvato.Marketplace.ClientLibrary
{
    public class InstrumentationUploader
    {
        private readonly string postUri;

        public InstrumentationUploader(string postUri)
        {
            this.postUri = postUri;
        }

        /// <summary>
        /// Returns true only for 200 OK. On success responseError stays empty; for any other
        /// answered status it holds the status name, such as "NotFound".
        /// </summary>
        public bool UploadFile(string filePath, string id, string token, out string responseError)
        {
            responseError = string.Empty;

            // This check sits before the try, so a missing file throws without reaching the
            // finally that deletes the file.
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException(string.Format("File not found:{0}", filePath));
            }

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(postUri);
                request.Accept = "text/html";
                request.Method = "POST";
                using (var fileStream = File.OpenRead(filePath))
                {
                    using (var postStream = request.GetRequestStream())
                    {
                        //Each time upto 1KB data is uploaded to the server.
                        var byteArray = new byte[1 * 1024];
                        int readBytes;

                        // Read returns 0 only at end of stream. Writing readBytes rather than the
                        // buffer length keeps a short final chunk intact: a 2500-byte file goes
                        // out as 1024, 1024 and 452 bytes.
                        while ((readBytes = fileStream.Read(byteArray, 0, 1 * 1024)) > 0)
                        {
                            postStream.Write(byteArray, 0, readBytes);
                        }
                    }
                }

                // GetResponse is called only after both using blocks have closed the request
                // stream, which completes the request body.
                var response = request.GetResponse() as HttpWebResponse;
                try
                {
                    if (response != null && response.StatusCode != HttpStatusCode.OK)
                    {
                        responseError = response.StatusCode.ToString();
                    }

                    return response != null && (response.StatusCode == HttpStatusCode.OK);
                }
                finally
                {
                    if (response != null)
                        ((IDisposable)response).Dispose();
                }
            }
            catch (Exception ex)
            {
                // A WebException that carries a server response has that status name copied into
                // responseError before the rethrow. Other exceptions leave responseError empty.
                if (ex.GetType() == typeof(System.Net.WebException))
                {
                    var we = ((System.Net.WebException)ex);

                    if (we != null)
                    {
                        var response = (HttpWebResponse)we.Response;
                        if (response != null)
                            responseError = response.StatusCode.ToString();
                    }
                }
                throw ex;
            }
            finally
            {
                //clean the temp file
                File.Delete(filePath);
            }
        }
    }
}

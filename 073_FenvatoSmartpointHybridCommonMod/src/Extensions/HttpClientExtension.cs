/*
 * Downloads a file over HTTP into a local cache file in 8 KB chunks, resuming from whatever is
 * already cached. The flow opens or appends to the cache file, reads the full size from a
 * headers-only request, and sets a Range header starting at the cached length. It then copies the
 * response body into the file, skipping the bytes already held when the server ignores the range.
 * LongExtensions formats byte counts and milliseconds for the log lines.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Fenvato.Smartpoint.HybridCommonModule.Common;
using Fenvato.Smartpoint.HybridCommonModule.Models;

namespace Fenvato.Smartpoint.HybridCommonModule.Extensions
{
    internal static class HttpClientMultipleChunkExtension
    {
        private const long ChunkSizeInBytes = 8 * 1024; // 8KB
        internal static async Task<OperationResult<string>> DownloadInMultipleChunks(this HttpClient httpClient, string endpoint, string version)
        {
            // These headers sit on the client's defaults, so they also apply to the size request
            // and to later calls made with the same client.
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/x-zip-compressed"));
            using (var fileStream = CachedFile.CreateOrGet(endpoint, version))
            {
                // This runs before the Range header is set below, so the size request carries no
                // range set by this call.
                var totalBytes = await GetTotalFileSize(httpClient, endpoint);

                // A cached file longer than the reported size is returned as complete without
                // downloading.
                if (fileStream.Length > totalBytes)
                {
                    return OperationResult<string>.Success(fileStream.Name);
                }

                // For 1000 cached bytes of 5000, the range is bytes=1000-4999.
                SetPositionToResumeDownload(httpClient, fileStream.Length, totalBytes - 1);

                var response = await httpClient.GetAsync(endpoint, HttpCompletionOption.ResponseHeadersRead);

                if (!response.IsSuccessStatusCode)
                {
                    logger.LogInfo($"(StatusCode={response.StatusCode}, Error={response.ReasonPhrase}, Url={endpoint})");
                    return OperationResult<string>.Error(response.StatusCode.ToString(), response.ReasonPhrase);
                }

                logger.LogInfo($"(StatusCode={response.StatusCode}, Url={endpoint})");
                var result = await DownloadInChunks(fileStream, response, totalBytes);
                return OperationResult<string>.Success(result);
            }
        }

        private static async Task<string> DownloadInChunks(FileStream fileStream, HttpResponseMessage response, long totalBytes)
        {
            var resumingBytes = response.Content.Headers.ContentLength ?? 0;
            // On 206 the body starts at the requested offset, so nothing is skipped; on any other
            // status the body is the whole file, and the cached length must be skipped first.
            var seekPosition = response.StatusCode != HttpStatusCode.PartialContent ? fileStream.Length : 0;
            using (var stream = await response.Content.ReadAsStreamAsync())
            {
                return await DownloadInChunks(fileStream, response, totalBytes, resumingBytes, seekPosition, stream);
            }
        }

        /// <summary>
        /// With a full-body response, skipping seekPosition bytes lines the body up with the end of
        /// the appended cache file.
        /// </summary>
        private static async Task<string> DownloadInChunks(FileStream fileStream, HttpResponseMessage response, long totalBytes, long resumingBytes, long seekPosition, Stream stream)
        {
			var buffer = new byte[ChunkSizeInBytes];
            // A missing or zero Content-Length leaves isMoreToRead false, so nothing is read.
            var isMoreToRead = resumingBytes > 0;
            var isPartiallyDownloadedButServerReturnedFullContent = seekPosition > 0;
            logger.LogInfo($"(ResumingBytes={resumingBytes.FormatBytes()}, TotalBytes={totalBytes.FormatBytes()}, IsMoreToRead={isMoreToRead}, SeekPosition={seekPosition.FormatBytes()}, isPartiallyDownloadedButServerReturnedFullContent={isPartiallyDownloadedButServerReturnedFullContent})");
            if (isMoreToRead && isPartiallyDownloadedButServerReturnedFullContent)
            {
                var newPositionSeeked = await SeekStreamToPoition(stream, seekPosition);
                logger.LogInfo($"(SeekStatus={newPositionSeeked == seekPosition} SeekedTo={newPositionSeeked}, SeekPosition={seekPosition})");
            }

            while (isMoreToRead)
            {
                var read = await stream.ReadAsync(buffer, 0, buffer.Length);

                // A zero-byte read marks the end of the body.
                if (read == 0)
                {
                    isMoreToRead = false;
                    continue;
                }
                await fileStream.WriteAsync(buffer, 0, read);
                var remainingBytes = totalBytes - fileStream.Length;
                // The percentage is a whole number: 4096 of 16384 bytes logs 25.
                var percentage = fileStream.Length * 100 / totalBytes;
                logger.LogInfo($"(File={fileStream.Name}), Downloaded={fileStream.Length.FormatBytes()}, Remaining={remainingBytes.FormatBytes()}, Percentage={percentage})");
            }

            return fileStream.Name;
        }

        private static async Task<long> SeekStreamToPoition(Stream stream, long seekPosition)
        {
            var buffer = new byte[ChunkSizeInBytes];
            // A seekable stream jumps directly to the target; otherwise bytes are read and dropped
            // in chunks up to it.
            if (stream.CanSeek)
            {
                logger.LogInfo($"(CanSeek=True)");
                return stream.Seek(seekPosition, SeekOrigin.Begin);
            }

            logger.LogInfo($"(CanSeek=False)");
            long remainingBytes = seekPosition;
            // If the stream ends early, ReadAsync returns 0 and the loop stops.
            while (remainingBytes > 0)
            {
                // Each read is capped at the bytes left, so skipping 10000 reads 8192 and then
                // 1808.
                int read = await stream.ReadAsync(buffer, 0, (int)Math.Min(buffer.Length, remainingBytes));
                if (read == 0) { break; }
                remainingBytes -= read;
            }
            // Reads never go past seekPosition, so no body bytes after it are discarded.
            return seekPosition - remainingBytes;
        }

        private static void SetPositionToResumeDownload(HttpClient httpClient, long start, long end)
        {
            // No Range is set for a fresh file (start 0) or when the cache already covers the
            // whole size, e.g. 5000 of 5000 gives start 5000, above end 4999.
            if (start == 0 || start > end) { return; }

            var range = new RangeHeaderValue(start, end);
            logger.LogInfo($"(ResumeDownload=true, Range={range})");
            httpClient.DefaultRequestHeaders.Range = range;
        }

        private static async Task<long> GetTotalFileSize(HttpClient httpClient, string endpoint)
        {
            // This is a full GET that reads only the headers; the response is disposed here.
            using (var response = await httpClient.GetAsync(endpoint, HttpCompletionOption.ResponseHeadersRead))
            {
                // Without a Content-Length the size is 0.
                var totalBytes = response.Content.Headers.ContentLength ?? 0;
                return totalBytes;
            }
        }

        private static void Dispose(FileStream fileStream, HttpResponseMessage response, Stream stream)
        {
            fileStream?.Dispose();
            response?.Dispose();
            stream?.Dispose();
        }

        private static readonly Logger logger = Logger.Create(nameof(HttpClientMultipleChunkExtension));
    }

    /// <summary>
    /// Byte and time formatting for log output.
    /// </summary>
    internal static class LongExtensions
    {
        private const long OneKiloByte = 1024;
        private const long OneMegaByte = OneKiloByte * 1024;

        private const long OneMinute = 60 * 1000;
        private const long OneSecond = 1 * 1000;

        /// <summary>
        /// Uses integer division with strict comparisons: 1024 gives "1024 B" and 1,572,864 gives
        /// "1 MB".
        /// </summary>
        internal static string FormatBytes(this long totalBytes)
        {
            if (totalBytes > OneMegaByte)
            {
                return $"{totalBytes / OneMegaByte} MB";
            }
            else if (totalBytes > OneKiloByte)
            {
                return $"{totalBytes / OneKiloByte} KB";
            }
            else
            {
                return $"{totalBytes} B";
            }
        }
        internal static string FormatTime(this long ms)
        {
            // Same scheme for milliseconds: 90,000 gives "1 m" and 1500 gives "1 s".
            if (ms > OneMinute)
            {
                return $"{ms / OneMinute} m";
            }
            else if (ms > OneSecond)
            {
                return $"{ms / OneSecond} s";
            }
            else
            {
                return $"{ms} ms";
            }
        }
    }
}

/*
 * Describes the remote reference data file: its URL, the checksum URL from settings, and
 * temp-folder paths for both downloads. It also holds the file's date and length, read with a HEAD
 * request during construction.
 */
using System;
using System.IO;
using Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Model;
using Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Properties;

namespace Fenvato.Smartpoint.Plugins.ReferenceDataUpdater
{
    class RemoteSdfFileManager
    {
        internal RemoteSdfFileManager() : this(Settings.Default.urlSource)
        {
        }

        internal RemoteSdfFileManager(string absoluteUrl)
        {
            // Both the file URL and the configured checksum URL must be absolute, even when
            // checksum validation is off, or construction throws ArgumentException.
            if (!ValidateUrl(absoluteUrl) || !ValidateUrl(Settings.Default.checksumUrl))
            {
                throw new ArgumentException(Resources.URL_NOT_VALID);
            }

            this.AbsoluteUrl = absoluteUrl;
            this.ChecksumFileUrl = Settings.Default.checksumUrl;
            RemoteFileInformation remoteFileInformation = DownloadAction.GetRemoteFileInformation(absoluteUrl, "HEAD");
            this.TempDownloadedFile = Path.Combine(Path.GetTempPath(), Constants.FileName);
            this.TempDownloadedChecksumFile = Path.Combine(Path.GetTempPath(), Constants.ChecksumFileName);

            // A failed HEAD request gives MinValue and length 0. No update is then reported, and a
            // finished download is not applied, because ShowDownloadResult requires a positive
            // length.
            if (remoteFileInformation != null && string.IsNullOrEmpty(remoteFileInformation.ErrorDescription))
            {
                LastChange = remoteFileInformation.LastModified;
                FileLength = remoteFileInformation.ContentLength;
            }
            else
            {
                LastChange = DateTime.MinValue;
                FileLength = 0;
            }
        }

        private bool ValidateUrl(string url)
        {
            Uri result;
            // Null, blank or relative strings such as cache/file fail; only absolute URIs pass.
            if (string.IsNullOrWhiteSpace(url) || !Uri.TryCreate(url, UriKind.Absolute, out result))
                return false;

            return true;
        }

        internal string AbsoluteUrl { get; private set; }
        internal string TempDownloadedFile { get; private set; }
        internal DateTime LastChange { get; private set; }
        internal long FileLength { get; private set; }
        internal string TempDownloadedChecksumFile { get; private set; }
        internal string ChecksumFileUrl { get; private set; }
    }
}

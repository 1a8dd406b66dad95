/*
 * Holds the last-modified time, content length and an error description for a remote file.
 */
using System;

namespace Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Model
{
    internal class RemoteFileInformation
    {
        internal DateTime LastModified { get; set; }
        internal string ErrorDescription { get; set; }
        internal long ContentLength { get; set; }
    }
}

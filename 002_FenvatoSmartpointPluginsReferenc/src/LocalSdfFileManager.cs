/*
 * Locates the reference data file in a base folder's cache subfolder and reports when it last
 * changed, using the file's creation time. Updater builds one instance for the local application
 * data folder and one for the executable's folder, and compares LastChange with the remote file's
 * date.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Model;
using Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Properties;
using Fenvato.Smartpoint.Helpers.AgentAlerts;
using Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;

namespace Fenvato.Smartpoint.Plugins.ReferenceDataUpdater
{
    class LocalSdfFileManager
    {
        private string _basePath;

        internal LocalSdfFileManager(string basePath)
        {
            _basePath = basePath;
        }

        internal string DestinationFile
        {
            get
            {
                return Path.Combine(_basePath, Constants.CacheFolder, Constants.FileName);
            }
        }

        internal DateTime LastChange
        {
            get
            {
                // A missing file yields DateTime.MinValue, so any later remote date counts as
                // newer.
                DateTime lastChange = DateTime.MinValue;

                if (File.Exists(DestinationFile))
                {
                    FileInfo fileInfo = new FileInfo(DestinationFile);
                    lastChange = fileInfo.CreationTime;
                }

                return lastChange;
            }
        }
    }
}

/*
 * Runs a reference data update: it compares the local file's date with the remote date, asks the
 * user, and downloads the file to the temp folder. When enabled, it also downloads the checksum
 * and verifies the file against it. The file is then copied into the local data folder and the
 * executable folder. The interactive path shows a modal progress dialog and offers a restart; the
 * silent path reports through agent alerts. Completion arrives through DownloadAction's events, so
 * the flow is split between the starting methods and the completed handlers.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Windows;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.AgentAlerts;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Model;
using Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Properties;
using Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.ViewModels;

namespace Fenvato.Smartpoint.Plugins.ReferenceDataUpdater
{
    class Updater
    {
        /// <summary>
        /// Main copy target; its date decides whether an update is available.
        /// </summary>
        private readonly LocalSdfFileManager _localDataFile;
        /// <summary>
        /// Second copy target in the executable's folder; the result of this copy is not reported.
        /// </summary>
        private readonly LocalSdfFileManager _executionFile;
        private readonly RemoteSdfFileManager _remoteFile;
        private readonly DownloadAction _downloadAction;
        private ProgressbarViewModel _progressbarViewModel;
        private DownloadWindowManager _downloadWindowManager;

        /// <summary>
        /// Constructing RemoteSdfFileManager sends the HEAD request and throws on invalid URLs, so
        /// creating an Updater does network work and may throw.
        /// </summary>
        internal Updater() : this(new LocalSdfFileManager(CoreHelper.Instance.GetReferenceDataLocalApplicationFolder()), 
                                    new LocalSdfFileManager(AppDomain.CurrentDomain.BaseDirectory), 
                                    new RemoteSdfFileManager(),
                                    new DownloadAction())
        {
        }

        /// <summary>
        /// Null arguments fall back to the same defaults as the parameterless constructor.
        /// </summary>
        internal Updater(LocalSdfFileManager localFile, LocalSdfFileManager executionFile, RemoteSdfFileManager remoteFile, DownloadAction downloadAction)
        {
            _localDataFile = localFile ?? new LocalSdfFileManager(CoreHelper.Instance.GetReferenceDataLocalApplicationFolder());
            _executionFile = executionFile ?? new LocalSdfFileManager(AppDomain.CurrentDomain.BaseDirectory);
            _remoteFile = remoteFile ?? new RemoteSdfFileManager();
            _downloadAction = downloadAction ?? new DownloadAction();
        }

        internal void UpdateReferenceData()
        {
            if (CheckIfUpdateAvailable())
            {
                if (UserWantsToUpdate())
                {
                    GetNewReferenceDataFile();
                }
            }
            else
            {
                Window window = UIHelper.Instance.GetRealActiveWindow();
                UIHelper.Instance.ShowMessageBox(Resources.HAVE_LATEST_VERSION, MessageBoxButton.OK, MessageBoxImage.Asterisk, window);
            }
        }

        /// <summary>
        /// Example: a missing local file gives MinValue, so any valid remote date is newer. A
        /// failed HEAD request also gives MinValue, and MinValue &lt; MinValue is false, so no
        /// update is offered.
        /// </summary>
        internal bool CheckIfUpdateAvailable()
        {
            return _localDataFile.LastChange < _remoteFile.LastChange;
        }

        internal bool UserWantsToUpdate()
        {
            return UIHelper.Instance.ShowMessageBox(Resources.PROCEED_WITH_UPDATE, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        /// <summary>
        /// The download starts before the dialog opens because OpenWindow blocks in ShowDialog. The
        /// completed handler closes the dialog, which lets this method return.
        /// </summary>
        internal void GetNewReferenceDataFile()
        {
            _downloadWindowManager = new DownloadWindowManager();
            _progressbarViewModel = new ProgressbarViewModel { Text = "Download in progress..." };
            DownloadReferenceDataFile(WebClientDownloadProgressChanged, WebClientDownloadFileCompleted);
            _downloadWindowManager.OpenWindow(_progressbarViewModel);
        }

        internal void GetNewReferenceDataFileSilentMode()
        {
            DownloadReferenceDataFile(null, WebClientDownloadFileSilentModeCompleted);
        }

        /// <summary>
        /// Clears earlier subscribers first, so handlers from a previous interactive or silent run
        /// never fire again. When checksum validation is on, the checksum download starts before
        /// the data file download. Both then run at the same time on separate WebClients.
        /// </summary>
        internal void DownloadReferenceDataFile(EventHandler<DownloadProgressChangedEventArgs> downloadInProgressAction, EventHandler<AsyncCompletedEventArgs> downloadCompletedAction)
        {
            _downloadAction.ClearEventSubscription();

            if (downloadInProgressAction != null)
            {
                _downloadAction.DownloadProgressChanged += downloadInProgressAction;
            }
            if (downloadCompletedAction != null)
            {
                _downloadAction.DownloadFileCompleted += downloadCompletedAction;
            }
            if (Settings.Default.applyChecksumValidation)
            {
                _downloadAction.DownloadFile(_remoteFile.ChecksumFileUrl, _remoteFile.TempDownloadedChecksumFile);
            }

            _downloadAction.DownloadFile(_remoteFile.AbsoluteUrl, _remoteFile.TempDownloadedFile);
        }

        private void WebClientDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (_progressbarViewModel != null)
            {
                // Copies the 0 to 100 percentage into the view model.
                _progressbarViewModel.CurrentValue = e.ProgressPercentage;
            }
        }

        private void WebClientDownloadFileSilentModeCompleted(object sender, AsyncCompletedEventArgs e)
        {
            _downloadAction.ClearEventSubscription();
            Action<bool> showAgentAlert = ShowAgentAlert;

            ShowDownloadResult(e, showAgentAlert);
        }

        private void WebClientDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Closing the dialog first ends ShowDialog in GetNewReferenceDataFile before any
            // message box appears.
            _downloadWindowManager.CloseWindow();
            _downloadAction.ClearEventSubscription();
            Action<bool> showMessages = ShowMessages;

            ShowDownloadResult(e, showMessages);
        }

        private void ShowDownloadResult(AsyncCompletedEventArgs e, Action<bool> action)
        {
            // A download counts only when there is no error or cancellation and the HEAD request
            // reported a positive length. If the checksum does not match, nothing is copied and no
            // result is shown. With no error and no cancellation, the else branch also shows
            // nothing.
            if (e.Error == null && !e.Cancelled && (_remoteFile.FileLength > 0))
            {
                if (IsValidReferenceFile())
                {
                    bool result = ReplaceReferenceDataFiles();
                    if (action != null)
                    {
                        action.Invoke(result);
                    }
                }
            }
            else
            {
                HandleEventArgsMessages(e);
            }
        }

        private bool IsValidReferenceFile()
        {
            var validChecksum = true;

            if (Settings.Default.applyChecksumValidation)
            {
                // Waits until the latest WebClient, the one fetching the data file, is no longer
                // busy before reading either file.
                while (_downloadAction.WebClient.IsBusy) { }

                using (StreamReader reader = new StreamReader(_remoteFile.TempDownloadedChecksumFile))
                {
                    var checksumExpected = reader.ReadToEnd();
                    var checksumReceived = GetChecksum(_remoteFile.TempDownloadedFile);
                    // string.Equals is ordinal, so the checksum file must hold exactly the
                    // uppercase hex digest, with no trailing newline and no lowercase letters.
                    validChecksum = checksumExpected.Equals(checksumReceived);
                }
            }

            return validChecksum;
        }

        private string GetChecksum(string file)
        {
            using (FileStream fs = File.Open(file, FileMode.Open, FileAccess.Read))
            {
                    var sha = new SHA256Managed();
                    // BitConverter gives pairs such as 3F-A0-..., and removing the dashes leaves
                    // 64 uppercase hex characters for a SHA-256 hash.
                    return BitConverter.ToString(sha.ComputeHash(fs)).Replace("-", string.Empty);
                }
        }

        private bool ReplaceReferenceDataFiles()
        {
            // Only the copy to the local data folder decides success; the copy to the executable
            // folder is always attempted and its result ignored.
            bool result = CopyReferenceDataFile(_remoteFile.TempDownloadedFile, _localDataFile.DestinationFile);
            //We should try to copy the new file in the executable directory.
            CopyReferenceDataFile(_remoteFile.TempDownloadedFile, _executionFile.DestinationFile);
            return result;
        }

        private bool CopyReferenceDataFile(string origin, string destination)
        {
            bool result = false;
            // IO and access errors are logged and give false; any other exception propagates to
            // the caller.
            try
            {
                File.Copy(origin, destination, true);
                FileInfo fileInfo = new FileInfo(origin);
                // Setting the creation time from the source's last write time makes
                // LocalSdfFileManager.LastChange reflect the downloaded file in the next
                // comparison.
                File.SetCreationTime(destination, fileInfo.LastWriteTime);
                CoreHelper.Instance.RemoveReadonlyAttribute(destination);
                result = true;
            }
            catch (IOException ex)
            {
                Tracing.LogWarning(string.Format("Error copying file from \"{0}\" to \"{1}\". Exception: {2}", origin, destination, ex));
            }
            catch (UnauthorizedAccessException ex)
            {
                Tracing.LogWarning(string.Format("Error copying file from \"{0}\" to \"{1}\". Exception: {2}", origin, destination, ex));
            }

            return result;
        }

        /// <summary>
        /// Silent-mode result: success raises an alert with a Restart action, and failure raises an
        /// error alert and logs the error.
        /// </summary>
        private void ShowAgentAlert(bool result)
        {
            if (result)
            {
                ShowSuccessAgentAlert(Resources.AGENT_ALERT_SUCCESS_MESSAGE);
            }
            else
            {
                ShowErrorAgentAlert(Resources.REPLACE_FILE_ERROR);
                Tracing.LogError(null, Resources.REPLACE_FILE_ERROR);
            }
        }

        /// <summary>
        /// Interactive result: success asks whether to restart now, and failure raises an error
        /// alert.
        /// </summary>
        private void ShowMessages(bool result)
        {
            if (result)
            {
                Window window = UIHelper.Instance.GetRealActiveWindow();
                if (UIHelper.Instance.ShowMessageBox(Resources.RESTART_APP_MESSAGE, MessageBoxButton.YesNo, MessageBoxImage.Question, window) == MessageBoxResult.Yes)
                {
                    CoreHelper.Instance.RestartSmartpoint();
                }
            }
            else
            {
                ShowErrorAgentAlert(Resources.REPLACE_FILE_ERROR);
            }
        }

        private void HandleEventArgsMessages(AsyncCompletedEventArgs e)
        {
            // Error takes precedence when both Error and Cancelled are set.
            if (e.Error != null)
            {
                ShowErrorAgentAlert(Resources.DOWNLOAD_FILE_FAILED);
            }
            else if (e.Cancelled)
            {
                ShowErrorAgentAlert(Resources.DOWNLOAD_FILE_CANCELLED);
            }
        }

        private void ShowErrorAgentAlert(string message)
        {
            AgentAlertMessage agentAlertMessage = new AgentAlertMessage
            {
                Category = "Updates",
                ContentType = MessageContentTypeEnum.Text,
                MessageType = MessageTypeEnum.Error,
                SummaryMessage = message
            };

            AgentAlertsHelper.Instance.PushMessage(agentAlertMessage, true, true);
        }

        /// <summary>
        /// Same as the error alert, but marked Success and with a Restart button that calls
        /// RestartSmartpoint.
        /// </summary>
        private void ShowSuccessAgentAlert(string message)
        {
            AgentAlertMessage agentAlertMessage = new AgentAlertMessage
            {
                Category = "Updates",
                ActionButtonTextContent = "Restart",
                Action = () =>
                {
                    CoreHelper.Instance.RestartSmartpoint();
                },
                ContentType = MessageContentTypeEnum.Text,
                MessageType = MessageTypeEnum.Success,
                SummaryMessage = message
            };

            AgentAlertsHelper.Instance.PushMessage(agentAlertMessage, true, true);
        }
    }
}

/*
 * Builds the alert messages that the updates plugin pushes to the agent alerts panel. Each factory
 * wraps an AlertContentControl whose view model carries an information type, the 64-pixel icon and
 * a resource message, and tags it with the shared category. SmartpointUpdatedMessage also consumes
 * the installed-data "new version" flag, so the post-update alert is produced once per update.
 */
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.Smartpoint.Helpers.AgentAlerts;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.Smartpoint.Marketplace.PluginsControl.Views;
using Fenvato.Smartpoint.Marketplace.PluginsControl.ViewModels;
using Fenvato.Smartpoint.Plugins.SmartpointUpdates.Properties;

namespace Fenvato.Smartpoint.Plugins.SmartpointUpdates.Alerts
{
    internal class UpdatesAgentAlertMessage : AgentAlertMessage
    {
        /// <summary>
        /// Every factory tags its message with this category, so the alerts from this plugin group
        /// together.
        /// </summary>
        private const string AlertCategory = "Smartpoint Updates";

        /// <summary>
        /// Private so that instances only come from the factories below, which always set content
        /// type, content and category together.
        /// </summary>
        private UpdatesAgentAlertMessage()
            : base()
        {
        }

        /// <summary>
        /// Used when a check finds nothing new; the message text comes straight from resources,
        /// with no formatting.
        /// </summary>
        internal static UpdatesAgentAlertMessage NoUpdatesMessage()
        {
            var control = new AlertContentControl
            {
                DataContext = new AlertContentControlViewModel
                {
                    MessageType = MessageTypeEnum.Information,
                    Image = Resources.SMARTPOINTICON64.ToBitmapImage(),
                    Message = Resources.SMARTALERT_NO_SMARTPOINT_UPDATES_FOUND
                }
            };

            UpdatesAgentAlertMessage result = new UpdatesAgentAlertMessage()
            {
                ContentType = MessageContentTypeEnum.Control,
                Content = control,
                Category = AlertCategory
            };

            return result;
        }

        /// <summary>
        /// Same shape as NoUpdatesMessage; only the resource message differs.
        /// </summary>
        internal static UpdatesAgentAlertMessage NewSmartpointUpdatesMessage()
        {
            var control = new AlertContentControl
            {
                DataContext = new AlertContentControlViewModel
                {
                    MessageType = MessageTypeEnum.Information,
                    Image = Resources.SMARTPOINTICON64.ToBitmapImage(),
                    Message = Resources.SMARTALERT_NEW_SMARTPOINT_UPDATES
                }
            };

            UpdatesAgentAlertMessage result = new UpdatesAgentAlertMessage()
            {
                ContentType = MessageContentTypeEnum.Control,
                Content = control,
                Category = AlertCategory
            };

            return result;
        }

        /// <summary>
        /// Returns null when there is no previous version, when the resource message is null, or
        /// when the version text is empty; callers must accept a null alert.
        /// </summary>
        internal static UpdatesAgentAlertMessage SmartpointUpdatedMessage(bool hasPreviousVersion)
        {
            UpdatesAgentAlertMessage result = null;

            InstalledData installedData = InstalledData.Instance;

            if (hasPreviousVersion)
            {
                string message = Resources.SMARTALERT_SMARTPOINT_UPDATED;
                // The current version fills the {0} slot of the resource message below, so a
                // message "Updated to {0}" with version 1.2.3 reads "Updated to 1.2.3".
                string version = installedData.CurrentVersion.ToString();

                if (message != null && !string.IsNullOrEmpty(version))
                {
                    var control = new AlertContentControl
                    {
                        DataContext = new AlertContentControlViewModel
                        {
                            MessageType = MessageTypeEnum.Information,
                            Image = Resources.SMARTPOINTICON64.ToBitmapImage(),
                            Message = string.Format(message, version)
                        }
                    };

                    result = new UpdatesAgentAlertMessage()
                    {
                        ContentType = MessageContentTypeEnum.Control,
                        Content = control,
                        Category = AlertCategory
                    };
                }
            }

            // Cleared on every path, including when no alert is built, so the next ready event
            // does not repeat the install counter or the alert.
            installedData.NewVersionHasBeenUpdated = false;

            return result;
        }
    }
}

using System.Windows.Media;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;

namespace Fenvato.Smartpoint.Marketplace.PluginsControl.ViewModels
{
    /// <summary>
    /// What an alert of the plugins control shows: an image beside a message of a given type.
    /// </summary>
    public class AlertContentControlViewModel
    {
        public MessageTypeEnum MessageType { get; set; }

        public ImageSource Image { get; set; }

        public string Message { get; set; }
    }
}

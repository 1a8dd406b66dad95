/*
 * Backs a form for entering two custom service URLs. Both texts start from the saved Url and
 * RefDataUrl settings and raise change notifications when edited. Submit checks both texts. If
 * both pass, it stores them, sets the environment to TXx, saves, closes the input window and asks
 * the keyed BrowserHelper to change environment. If either fails, it shows an error and stores
 * nothing. Cancel only closes the input window.
 */
using Autofac;
using Fenvato.Smartpoint.Container;
using Fenvato.Smartpoint.HybridCommonModule.Enums;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using System.Windows;
using Fenvato.Smartpoint.HybridCommonModule.Properties;

namespace Fenvato.Smartpoint.HybridCommonModule.ViewModels
{
    public class CustomEnvInputViewModel: ViewModelBase    
    {
        public CustomEnvInputViewModel()
        {
        }

        /// <summary>
        /// Each command is built on first read and reused after that; the command parameter is
        /// ignored.
        /// </summary>
        public RelayCommand SubmitSelection => submitSelection ??
                                               (submitSelection =
                                                   new RelayCommand(a => SetNewNdcUrl()));
        public RelayCommand CancelSelection => cancelSelection ??
                                               (cancelSelection =
                                                   new RelayCommand(a => RemoveInputUrl()));

        public string UrlText
        {
            get => urlText;
            set
            {
                urlText = value;
                OnPropertyChanged(nameof(UrlText));
            }
        }

        public string RefUrlText
        {
            get => refUrlText;
            set
            {
                refUrlText = value;
                OnPropertyChanged(nameof(RefUrlText));
            }
        }

        /// <summary>
        /// Resolving under the "BrowserHelper" key and using ?. means nothing happens if no helper
        /// comes back.
        /// </summary>
        internal void RemoveInputUrl()
        {
            var browserHelper = SmartpointContainer.Instance.ResolveKeyed<IBrowserHelperWrapper>("BrowserHelper");
            browserHelper?.OpenCustomEnvInputWindow(false);
        }

        internal void SetNewNdcUrl()
        {
            // Both texts must be well-formed absolute URIs. A bare host name with no scheme fails,
            // and then nothing is written.
            if (System.Uri.IsWellFormedUriString(UrlText, System.UriKind.Absolute) &&
                System.Uri.IsWellFormedUriString(RefUrlText, System.UriKind.Absolute))
            {
                Settings.Default.Url = UrlText;
                Settings.Default.RefDataUrl = RefUrlText;
                // The environment is set along with both URLs, so the single Save below persists
                // all three together.
                Properties.Settings.Default.Environment = Environments.TXx.ToString();
                Properties.Settings.Default.Save();
                
                var browserHelper = SmartpointContainer.Instance.ResolveKeyed<IBrowserHelperWrapper>("BrowserHelper");
                
                browserHelper?.OpenCustomEnvInputWindow(false);
                browserHelper?.ChangeEnvironment(string.Empty);
            }
            else
            {
                SmartpointContainer.Instance.Resolve<IUIHelperWrapper>().ShowMessageWithIcon(Resource.UrlErrorMessage, MessageBoxImage.Error);
            }
        }

        #region Private Fields
        /// <summary>
        /// The initial values come from stored settings, so the form opens showing the last saved
        /// URLs.
        /// </summary>
        private string urlText = Settings.Default.Url;

        private string refUrlText = Settings.Default.RefDataUrl;

        private RelayCommand submitSelection;

        private RelayCommand cancelSelection;
        #endregion
    }
}

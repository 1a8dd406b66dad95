namespace Fenvato.Common.Controls.AncillaryServices.TemplateSelectors
{
    using System.Windows;
    using System.Windows.Controls;
    using Fenvato.Common.Controls.AncillaryServices.Enumerations;

    /// <summary>
    /// Template selector for specific interstitial overlays
    /// </summary>
    public class InterstitialTemplateSelector : DataTemplateSelector
    {
        #region Methods
        /// <summary>When overridden in a derived class, returns a <see cref="T:System.Windows.DataTemplate" /> based on custom logic.</summary>
        /// <param name="item">The data object for which to select the template.</param>
        /// <param name="container">The data-bound object.</param>
        /// <returns>Returns a <see cref="T:System.Windows.DataTemplate" /> or null. The default value is null.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;
            // A null item, or any item that is not an InterstitialType, is treated as NotSet.
            var interstitialType = item is InterstitialType ? (InterstitialType)item : InterstitialType.NotSet;

            if (element == null)
            {
                return null;
            }

            switch (interstitialType)
            {
                case InterstitialType.Blank:
                    // FindResource throws if the key cannot be found from the container's resource
                    // scope, so all three template keys must be in reach.
                    return element.FindResource("InterstitialOverlayBlankDataTemplate") as DataTemplate;
                case InterstitialType.Blocking:
                    return element.FindResource("InterstitialOverlayBlockingDataTemplate") as DataTemplate;
                case InterstitialType.NonBlocking:
                    return element.FindResource("InterstitialOverlayNonBlockingDataTemplate") as DataTemplate;
                // NotSet and any unlisted value fall back to the blank template.
                default:
                    return element.FindResource("InterstitialOverlayBlankDataTemplate") as DataTemplate;
            }
        }
        #endregion
    }
}

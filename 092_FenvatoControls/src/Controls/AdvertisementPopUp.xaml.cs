/*
 * Pop-up that can be dragged by its header. Each time it opens, it tries to hook the
 * HeaderRectangle inside its Border child so that a left-button press there is raised on
 * AdsPopUpThumb. The thumb's drag deltas then move the pop-up's offsets.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Fenvato.Controls.Extensions;

namespace Fenvato.Controls.Controls
{
    /// <summary>
    ///     Логика взаимодействия для AdvertisementPopUp.xaml
    /// </summary>
    public partial class AdvertisementPopUp : Popup
    {
        /// <summary>
        /// Set only once the header is found, so a failed lookup is retried on the next open and a
        /// successful one never adds a second handler.
        /// </summary>
        private bool isSubsribedForDrag;

        /// <summary>
        ///     Логика взаимодействия для AdvertisementPopUp.xaml
        /// </summary>
        public AdvertisementPopUp()
        {
            this.InitializeComponent();
            Opened += this.OnOpened;
        }

        private void OnOpened(object sender, EventArgs eventArgs)
        {
            this.SubscribeForDrag();
        }

        private void SubscribeForDrag()
        {
            if (!this.isSubsribedForDrag)
            {
                FrameworkElement headerRectangle = (this.Child as Border)?.FindChildByName("HeaderRectangle");
                if (headerRectangle != null)
                {
                    headerRectangle.MouseLeftButtonDown += (s, args) =>
                    {
                        this.AdsPopUpThumb.RaiseEvent(args);
                    };
                    this.isSubsribedForDrag = true;
                }
            }

        }

        private void AdsPopUpDragDelta(object sender, DragDeltaEventArgs e)
        {
            // Offsets accumulate each drag change, so the pop-up follows the mouse.
            this.HorizontalOffset += e.HorizontalChange;
            this.VerticalOffset += e.VerticalChange;
        }
    }
}

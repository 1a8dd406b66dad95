using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Helpers.UI
{
    /// <summary>
    /// The smart container area: the place where plug-ins show their content beside the terminals
    /// (the smart panel, the unused tickets list). It shows one content at a time, in a dialog
    /// window of its own; the default content (the one given as default last) comes back when the
    /// default is reactivated.
    /// </summary>
    public partial class UIHelper
    {
        private const string SmartContainerAreaWindowId = "SmartContainerArea";

        private UIElement smartContainerAreaDefaultContent;

        /// <summary>
        /// Shows <paramref name="content"/> in the smart container area; as the default content
        /// when <paramref name="isDefaultContent"/> is set.
        /// </summary>
        public void AddToSmartContainerArea(UIElement content, bool isDefaultContent)
        {
            if (isDefaultContent)
            {
                this.smartContainerAreaDefaultContent = content;
            }

            this.ShowInSmartContainerArea(content);
        }

        /// <summary>
        /// Shows the default content again in the smart container area (nothing happens before a
        /// default content was given).
        /// </summary>
        public void ReactivateDefaultContent()
        {
            if (this.smartContainerAreaDefaultContent != null)
            {
                this.ShowInSmartContainerArea(this.smartContainerAreaDefaultContent);
            }
        }

        /// <summary>
        /// The first visual descendant of <paramref name="parent"/> of type <typeparamref name="T"/>;
        /// null when there is none.
        /// </summary>
        public T GetChildOfType<T>(DependencyObject parent) where T : DependencyObject
        {
            return parent.FindVisualChildren<T>().FirstOrDefault();
        }

        /// <summary>
        /// Brings back the area that <paramref name="splitter"/> divides off when it is collapsed:
        /// the grid row (or column) after the splitter gets its share of the space again.
        /// Nothing happens without a splitter.
        /// </summary>
        public void CollapseAndRestoreWindow(GridSplitter splitter)
        {
            if (!(splitter?.Parent is Grid grid))
            {
                return;
            }

            int row = Grid.GetRow(splitter) + 1;
            int column = Grid.GetColumn(splitter) + 1;
            if (splitter.ResizeDirection != GridResizeDirection.Columns && row < grid.RowDefinitions.Count && grid.RowDefinitions[row].ActualHeight <= 0)
            {
                grid.RowDefinitions[row].Height = new GridLength(1, GridUnitType.Star);
            }
            else if (splitter.ResizeDirection == GridResizeDirection.Columns && column < grid.ColumnDefinitions.Count && grid.ColumnDefinitions[column].ActualWidth <= 0)
            {
                grid.ColumnDefinitions[column].Width = new GridLength(1, GridUnitType.Star);
            }
        }

        private void ShowInSmartContainerArea(UIElement content)
        {
            var window = this.GetSmartDialogWindow(SmartContainerAreaWindowId) ?? this.CreateNewSmartDialogWindow(SmartContainerAreaWindowId);
            if (!ReferenceEquals(window.Content, content))
            {
                // An element shows in one place only: a content another window still holds (the
                // smart panel embedded in the PNR viewer is also its own window's) is taken from it.
                if (LogicalTreeHelper.GetParent(content) is ContentControl holder)
                {
                    holder.Content = null;
                }

                window.Content = content;
            }

            if (!window.IsVisible)
            {
                window.Show();
            }
        }
    }
}

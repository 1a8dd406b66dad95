namespace Fenvato.UnusedTicketGateway.Behaviors
{
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    using System.Windows;
    using System.Windows.Interactivity;

    using UnusedTicketGateway.Models;

    /// <summary>
    /// Sets the command parameter of a context menu item to the value of the clicked grid cell.
    /// </summary>
    public class SetRowDataContextCommandParameterBehavior : Behavior<RadMenuItem>
    {
        /// <summary>
        /// The on RadGridView command on attached.
        /// </summary>
        protected override void OnAttached()
        {
            this.AssociatedObject.Loaded += this.OnMenuItemLoaded;
            base.OnAttached();
        }

        /// <summary>
        /// The on Menu Item Loaded.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="routedEventArgs">The event data.</param>
        private void OnMenuItemLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            if (this.AssociatedObject != null)
            {
                // The clicked cell is read when the menu item loads, so the parameter reflects the
                // cell under the pointer when the menu opened.
                if(this.AssociatedObject.Menu is RadContextMenu localContextMenu)
                {
                    if (localContextMenu.GetClickedElement<GridViewCell>() is GridViewCell localValue)
                    {
                        if (localValue.Value != null)
                        {
                            // we always want truncated strings to be available from the clipboard
                            if (localValue.Value.GetType().Name == "String")
                            {
                                this.AssociatedObject.CommandParameter = localValue.Value;
                            }
                            else
                            {
                                // The empty default keeps a stale value from an earlier click from
                                // being copied when neither known column matches.
                                this.AssociatedObject.CommandParameter = string.Empty;
                                if (localValue.Column != null)
                                {
                                    // Non-string cells whose value is the whole ticket model are
                                    // resolved by header: the record locator column copies
                                    // RecordLocator and the ticket number column copies
                                    // TicketNumber. A direct cast throws if Header is not a
                                    // string.
                                    if ((string)localValue.Column.Header == UnusedTicketGateway.Properties.Resources.BaseUnusedTicketModel_RecordLocator)
                                    {
                                        if (localValue.Value is BaseUnusedTicketModel localItem)
                                        {
                                            this.AssociatedObject.CommandParameter = localItem.RecordLocator;
                                        };
                                    }
                                    else if ((string)localValue.Column.Header == UnusedTicketGateway.Properties.Resources.BaseUnusedTicketModel_TicketNumber)
                                    {
                                        if (localValue.Value is BaseUnusedTicketModel localItem)
                                        {
                                            this.AssociatedObject.CommandParameter = localItem.TicketNumber;
                                        };
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Hide the popup menu if there is no text to be copied
                            localContextMenu.IsOpen = false;
                        }
                    }
                    else
                    {
                        // Hide the popup menu if no cell was clicked
                        localContextMenu.IsOpen = false;
                    }
                }
            }
        }

        /// <summary>
        /// On detaching.
        /// </summary>
        protected override void OnDetaching()
        {
            this.AssociatedObject.Loaded -= this.OnMenuItemLoaded;
            base.OnDetaching();
        }
    }
}

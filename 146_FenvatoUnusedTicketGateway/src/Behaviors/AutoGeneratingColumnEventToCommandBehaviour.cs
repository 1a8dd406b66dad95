namespace Fenvato.UnusedTicketGateway.Behaviors
{
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    using System;
    using System.Linq;

    using System.Windows;
    using System.Windows.Interactivity;

    using UnusedTicketGateway.Models;

    /// <summary>
    /// Avoid data visualisation in the DataGrid for the categories with collection because they don't have good data visualisation
    /// </summary>
    public class AutoGeneratingColumnEventToCommandBehaviour : Behavior<RadGridView>
    {
        private int GridColumnCount;

        /// <summary>
        /// The on RadGridView loaded event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        public void RadGridView_Loaded(object sender, RoutedEventArgs e)
        {
            this.HideToggleButtonIfNoSegmentsExist();
            this.ReorderGridColumns(e.Source as RadGridView);
        }

        /// <summary>
        /// The on attached event.
        /// </summary>
        protected override void OnAttached()
        {
            this.AssociatedObject.AutoGeneratingColumn += this.RadGridView_AutoGeneratingColumn;
            this.AssociatedObject.Loaded += this.RadGridView_Loaded;
            this.AssociatedObject.CopyingCellClipboardContent += this.RadGridView_CopyingCellClipboardContent;
            base.OnAttached();
        }

        /// <summary>
        /// On detaching.
        /// </summary>
        protected override void OnDetaching()
        {
            this.AssociatedObject.AutoGeneratingColumn -= this.RadGridView_AutoGeneratingColumn;
            this.AssociatedObject.Loaded -= this.RadGridView_Loaded;
            this.AssociatedObject.CopyingCellClipboardContent -= this.RadGridView_CopyingCellClipboardContent;
            base.OnDetaching();
        }

        /// <summary>
        /// Grid view column is added to the grid view dynamically.
        /// This is an event handler to detect that column has been added 
        /// and cancel it for collections, ticket number, record locator and date last checked.
        /// </summary>
        /// <param name="sender">
        /// Event sender
        /// </param>
        /// <param name="e">
        /// The <see cref="GridViewAutoGeneratingColumnEventArgs"/>.
        /// </param>
        private void RadGridView_AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            if (e != null && e.Column != null)
            {
                GridViewDataColumn localColumn = e.Column as GridViewDataColumn;
                if (localColumn != null && localColumn.DataType != null)
                {
                    // Any column whose CLR type lives in a namespace containing ".Collections." is
                    // dropped, since collection properties have no useful cell rendering.
                    if (localColumn.DataType.FullName.Contains(".Collections."))
                    {
                        e.Cancel = true;
                    }

                    // Headers are compared as resource strings, so renaming or localising these
                    // resources changes which columns are suppressed.
                    var currentHeader = localColumn.Header.ToString();
                    if (currentHeader == Properties.Resources.BaseUnusedTicketModel_TicketNumber ||
                                       currentHeader == Properties.Resources.BaseUnusedTicketModel_RecordLocator)
                    {
                        e.Cancel = true;
                    }

                    if (currentHeader == Properties.Resources.BaseSegmentsModel_DateLastChecked)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }
        
        /// <summary>
        /// This event handles copying cell content to the clipboard.
        ///  Only a string value that matches the current cell is copied,
        ///  anything else is cancelled.
        /// </summary>
        /// <param name="sender">
        /// Event sender
        /// </param>
        /// <param name="e">
        /// The <see cref="GridViewCellClipboardEventArgs"/>.
        /// </param>
        private void RadGridView_CopyingCellClipboardContent(object sender, GridViewCellClipboardEventArgs e)
        {
            // With no current cell the event is left untouched, so the grid's default copy
            // proceeds.
            if (this.AssociatedObject.CurrentCell != null)
            {    
                // Only a string value in the current cell can be copied; non-string current values
                // become null and every copy is cancelled.
                var curCell = this.AssociatedObject.CurrentCell.Value as string;

                if (e.Value != null)
                {
                    // Copy passes only when the copied value is a string equal to the current
                    // cell's non-empty string value; everything else is cancelled.
                    if (e.Value.GetType().Name == "String")
                    {
                        if (!string.IsNullOrEmpty(curCell))
                        {
                            var originalString = (string)e.Value;
                            if (originalString == curCell)
                            {
                                e.Value = curCell;
                                e.Handled = true;
                            }
                            else
                            {
                                e.Cancel = true;
                            }
                        }
                        else
                        {
                            e.Cancel = true;      
                        }
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// HideToggleButtonIfNoSegmentsExist hides the toggle row details column if any ticket has no segment. 
        /// </summary>
        private void HideToggleButtonIfNoSegmentsExist()
        {
            // Items may not be available yet when Loaded fires, in which case nothing is hidden.
            if (this.AssociatedObject?.Items != null)
            {
                var tickets = this.AssociatedObject.Items.OfType<BaseUnusedTicketModel>().ToList();
                // A single ticket with null or empty Segments hides the toggle column for every
                // row, not just that one.
                if (tickets.Any(x => x.Segments == null || !x.Segments.Any()))
                {
                    // The column is found by name, so the XAML must keep the name
                    // "ToggleRowDetailsColumn".
                    if (this.AssociatedObject.FindName("ToggleRowDetailsColumn") is GridViewToggleRowDetailsColumn toggleGrid)
                    {
                        toggleGrid.IsVisible = false;
                    }
                }
            }
        }

        private void ReorderGridColumns(RadGridView grid)
        {
            // Only the grid named "GridViewUtt" is reordered.
            if (grid != null && grid.Name.Equals("GridViewUtt"))
            {
                // The column at index 2 moves to the last position, then the column at index 1
                // moves to index 2. With five columns A,B,C,D,E this gives A,B,D,E,C, then
                // A,D,B,E,C.
                this.AssociatedObject.ReorderColumns(2, this.AssociatedObject.Columns.Count - 1);
                this.AssociatedObject.ReorderColumns(1, 2);
            }
        }
    }
}

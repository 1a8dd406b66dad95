/*
 * Lets the Tab key on the last cell of a RadGridView run the data context's AddSearchLegCommand,
 * then puts the grid into editing when items change. OnAttached creates one KeyBinding, which is
 * moved between cells. ResetKeyBindings places it on the last visible cell and is called again on
 * cell loads, column visibility changes and item changes. CurrentCellChanged keeps the binding
 * only on the last visible column of the last item. When items change, an added item is selected
 * and the first visible column with a text header starts editing.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpanel.Core.Behaviours
{
    public class RowInsertionBehavior : Behavior<RadGridView>
    {
        /// <summary>
        /// One binding is shared by all cells. ResetKeyBindings strips it from every cell before
        /// adding it to one.
        /// </summary>
        private KeyBinding keyBinding;

        protected override void OnAttached()
        {
            keyBinding = new KeyBinding(
                    new RelayCommand(
                        a =>
                            {
                                ExecuteInsertCommand(this.AssociatedObject.SelectedItem);
                            }),
                    Key.Tab,
                    ModifierKeys.None);

            AssociatedObject.CellLoaded += SetKeyBindingOnLastLoadedCell;
            AssociatedObject.Loaded += AddColumnVisibilityHandlers;
            AssociatedObject.Items.CollectionChanged += Items_CollectionChanged;
            AssociatedObject.CurrentCellChanged += AssociatedObject_CurrentCellChanged;
        }

        /// <summary>
        /// Columns are wired on Loaded, so only the columns present at that point are watched for
        /// IsVisible changes.
        /// </summary>
        private void AddColumnVisibilityHandlers(object sender, RoutedEventArgs routedEventArgs)
        {
            foreach (var gridViewColumn in AssociatedObject.Columns)
            {
                gridViewColumn.PropertyChanged += ColumnVisibilityChangedHandler;
            }
        }

        private void ColumnVisibilityChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == "IsVisible")
            {
                ResetKeyBindings();
            }
        }

        private void ResetKeyBindings()
        {
            var lastLoadedCell = AssociatedObject.FindVisualChildren<GridViewCell>().LastOrDefault(p => p.IsVisible);
            if (lastLoadedCell != null)
            {
                AssociatedObject.FindVisualChildren<GridViewCell>()
                    .ToList()
                    .ForEach(c => c.InputBindings.Remove(this.keyBinding));

                lastLoadedCell.InputBindings.Add(this.keyBinding);
            }
        }

        private void SetKeyBindingOnLastLoadedCell(object sender, CellEventArgs cellEventArgs)
        {
            // The check waits for the cell's own Loaded event, and the binding is moved only when
            // that cell is the last visible one.
            cellEventArgs.Cell.Loaded += (o, args) =>
                {
                    if (AssociatedObject.FindVisualChildren<GridViewCell>().LastOrDefault(p => p.IsVisible) != null)
                    {
                        if (o == AssociatedObject.FindVisualChildren<GridViewCell>().LastOrDefault(p => p.IsVisible))
                        {
                            ResetKeyBindings();
                        }
                    }
                };
        }

        private void ExecuteInsertCommand(object o)
        {
            // The command is looked up through reflection by its property getter name. If the data
            // context has no such public getter, nothing is executed. If the getter returns
            // something other than a RelayCommand, the cast throws.
            MethodInfo getRowInsertionCommandMethod = this.AssociatedObject.DataContext.GetType().GetMethod("get_AddSearchLegCommand");

            if (getRowInsertionCommandMethod != null)
            {
                RelayCommand rowInsertionCommand = (RelayCommand)getRowInsertionCommandMethod.Invoke(this.AssociatedObject.DataContext, new object[0]);

                rowInsertionCommand.Execute(o);
            }
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (AssociatedObject.FindVisualChildren<GridViewCell>().Any())
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    // Only the first of several added items is selected.
                    AssociatedObject.SelectedItem = e.NewItems[0];
                }
                AssociatedObject.CurrentItem = this.AssociatedObject.SelectedItem;

                ResetKeyBindings();
            }

            // This runs even when no cells exist yet. A column counts only if it is visible and
            // its Header is a string.
            var firstCol = AssociatedObject.Columns.OfType<GridViewColumn>().FirstOrDefault(c => c.IsVisible && c.Header != null && c.Header is string);
            if (firstCol != null)
            {
                AssociatedObject.CurrentColumn = firstCol;
                AssociatedObject.BeginEdit();
            }
        }

        private void AssociatedObject_CurrentCellChanged(object sender, GridViewCurrentCellChangedEventArgs e)
        {
            if (e.NewCell != null)
            {
                e.NewCell.InputBindings.Remove(this.keyBinding);
                var lastColumn = this.AssociatedObject.Columns.OfType<GridViewColumn>().LastOrDefault(c => c.IsVisible);
                if (lastColumn != null)
                {
                    // For example, with three items and visible columns A, B and C, the binding is
                    // kept only when the current cell is in the third item's row under C.
                    if (e.NewCell.ParentRow.Item == this.AssociatedObject.Items[this.AssociatedObject.Items.Count - 1] && e.NewCell.Column == lastColumn)
                    {
                        e.NewCell.InputBindings.Add(this.keyBinding);
                    }
                }
            }
        }
    }
}
